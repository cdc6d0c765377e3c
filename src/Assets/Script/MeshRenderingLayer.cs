/*
 * Applies the chosen sorting layer name and order to a MeshRenderer on Start, in edit mode as well
 * as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshRenderingLayer : MonoBehaviour {

    public MeshRenderer mesh;
    public string sorting_Layer_Name;
    public int sorting_Layer;

	// Use this for initialization
	void Start () {
        mesh.sortingLayerName = sorting_Layer_Name;
        mesh.sortingOrder = sorting_Layer;
	}
}
