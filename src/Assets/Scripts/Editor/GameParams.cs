/*
 * Draws a scene-view chart of a difficulty curve through OnDrawGizmos. Enemy count runs along x
 * from left to right, and difficulty runs along y, scaled by up.y over maxDifficulty. The curve
 * starts at difficulty, and each iteration-sized segment adds a step that shrinks by
 * factorOfCurve. A vertical timeline marker moves diffText, whose text the curve drawing sets to
 * the difficulty at that point.
 */
using UnityEngine;

public class GameParams : MonoBehaviour
{

    [Header("Timeline")]
    public int timeline; // for gizmo
    public TextMesh diffText;
    public float difficulty;

    [Header("Difficulty Representation")]
    public float maxDifficulty;
    public float difficultyPerSegment;


    [Header("Threshold")]
    public float hardLevel; // below this line it's gona be easy, above --- hard

    [Header("Axis size")]
    public Vector3 left;
    public Vector3 right;
    public Vector3 up;

    [Header("Parameters")]
    public int enemies = 500; // ammount of enemies on the level
    public int enemiesPerSegment = 10;
    public int iteration = 20;
    public float factorOfDifficulty = 0.04f;
    public float factorOfCurve = 0.99f; // the lower the flatter


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Draw_TimeLine()
    {
        // timeline as a share of enemies sets x: with 500 enemies, timeline 250 lands halfway
        // between left and right.
        float timeLineX = left.x + (right.x - left.x) * timeline / enemies;
        diffText.transform.position = new Vector3(timeLineX, diffText.transform.position.y, 0);
        Gizmos.color = Color.black;
        Gizmos.DrawLine(new Vector3(timeLineX, 0, 0), new Vector3(timeLineX, up.y, 0));
    }

    private void Draw_Difficulty_Curve()
    {

        float d = difficulty;
        float k = factorOfDifficulty;

        // Integer division, so iteration must be nonzero. For example, 500 enemies with iteration
        // 20 gives 25 segments.
        int segments = enemies / iteration;
        float stepX = (right.x - left.x) / segments;

        for (int s = 0; s < segments; s++)
        {
            Vector3 currentPoint = new Vector3(left.x + stepX * s, d / maxDifficulty * up.y, 0);
            // timeline 100 with iteration 20 labels segment 5 with the difficulty at that
            // segment's start.
            if (timeline / iteration == s)
            {
                diffText.text = d.ToString();
            }
            // The steps form a geometric series. With k 0.04 and factor 0.99, 25 segments add
            // about 0.89 in total, and no number of segments can add more than 0.04 / 0.01 = 4.
            d += k;
            k *= factorOfCurve;
            Vector3 nextPoint = new Vector3(left.x + stepX * (s + 1), d / maxDifficulty * up.y, 0);
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(currentPoint, 0.02f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(currentPoint, nextPoint);

        }
    }

    // Draw enemies axis
    private void Draw_Enemies_Axis()
    {
        // enemiesPerSegment must be nonzero. For example, 500 / 10 draws 50 ticks, the last one a
        // step short of right.
        int segments = enemies / enemiesPerSegment;
        float stepX = (right.x - left.x) / segments;

        for (int s = 0; s < segments; s++)
        {
            Vector3 point = new Vector3(left.x + stepX * (s), 0, 0);
            Vector3 upg = Vector3.up * 0.2f;
            Gizmos.DrawLine(point, point + upg);
        }

        Gizmos.DrawLine(left, right);
    }

    private void Draw_Hard()
    {
        // Converts the hardLevel difficulty to a height with the same scale as the curve, so the
        // line sits where the curve crosses that value.
        Vector3 currentHardLevel = new Vector3(0, hardLevel / maxDifficulty * up.y, 0);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(right + currentHardLevel, left + currentHardLevel);
    }

    // Draw difficulty axis
    private void Draw_Difficulty_Axis()
    {
        Gizmos.DrawLine(right, right + up);

        // maxDifficulty 10 with 2.5 per segment gives 4 segments and, counting both ends, 5 grid
        // lines.
        int numberOfSegments = Mathf.RoundToInt(maxDifficulty / difficultyPerSegment);
        float yStep = up.y / numberOfSegments;

        Gizmos.color = Color.gray;

        for (int i = 0; i <= numberOfSegments; i++)
        {
            Vector3 gizmoPoint = new Vector3(0, yStep * i, 0);
            Gizmos.DrawLine(right + gizmoPoint, left + gizmoPoint);
        }
    }

    private void Draw_Axis()
    {
        Draw_Enemies_Axis();
        Draw_Difficulty_Axis();
    }

    void OnDrawGizmos()
    {
        // The curve is drawn before the timeline, so diffText already has its label when it is
        // moved.
        Draw_Axis();
        Draw_Difficulty_Curve();
        Draw_TimeLine();
        Draw_Hard();
    }
}
