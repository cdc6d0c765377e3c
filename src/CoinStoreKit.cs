/*
 * Component with no behaviour of its own, holding one public Animation reference.
 */
using UnityEngine;

public class CoinStoreKit : MonoBehaviour
{
    public Animation packAnimationComponent;
}
