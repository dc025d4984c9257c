/*
 * Draws a ribbon trail behind a target transform by keeping a fixed history of resolution + 1
 * positions and orientations, then building a mesh with two vertices per point. Start fills that
 * history and builds the mesh, so reset and draw depend on it having run first. Each LateUpdate
 * shifts the history one slot, records the current pose, pulls points together so no gap exceeds
 * spread / resolution, and rewrites the vertices and scrolling UVs. Choosing a shape recolors the
 * material, and Invincible blinks its _Alpha with a looping DOTween sequence.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Tail : MonoBehaviour
{
    public enum Shape
    {
        RECTANGLE,
        TRIANGLE,
        CIRCLE,
        STAR
    }

    /// <summary>
    /// Read only when CreateMesh runs in Start, giving vertex colors from startColor at the head to
    /// endColor at the tail; later changes do not reach the mesh.
    /// </summary>
    public Color startColor;
    public Color endColor;

    public Transform target;
    public Vector3 offset;
    /// <summary>
    /// The point arrays hold resolution + 1 entries, so the ribbon has resolution quads.
    /// </summary>
    public int resolution;
    /// <summary>
    /// Caps the trail length: each gap between neighbouring points is held to spread / resolution,
    /// and spread is also the distance covered by one UV repeat.
    /// </summary>
    public float spread;
    /// <summary>
    /// Vertices sit at plus and minus width along the right vector, so the ribbon is twice this
    /// wide.
    /// </summary>
    public float width;

    public Vector3[] linePoints;
    private Vector3[] dirRight;
    private Vector3[] dirUp;

    private Vector3[] verticesArray;
    private Vector3[] normalsArray;
    private Vector2[] uvArray;

    private MeshFilter mf;
    private Mesh mesh;
    /// <summary>
    /// Falls every frame in UpdateMesh and offsets the u coordinate, which makes the texture scroll
    /// along the trail.
    /// </summary>
    private float sum_distance;
    public bool isDraw = false;
    public float move_time;
    private Sequence invincible_trail_sequence;
    /// <summary>
    /// preShape is the requested shape and shape the one already applied; changePath copies one
    /// into the other.
    /// </summary>
    Shape shape = Shape.RECTANGLE;        //形状
    Shape preShape = Shape.RECTANGLE;     //形状
    Material material;
    public Texture[] texture;

    /// <summary>
    /// Indexed by Shape order: RECTANGLE 0, TRIANGLE 1, CIRCLE 2, STAR 3.
    /// </summary>
    Color[] trail_colors = new Color[4]{
        new Color(240f / 255f, 0, 68f / 255f, 1),
        new Color(0, 209f / 255f, 240f / 255f, 1),
        new Color(240f / 255f, 215f / 255f, 0, 1),
        new Color(160f / 255f, 0, 240f / 255f, 1)
    };
    /// <summary>
    /// Falls back to this object's own transform when target is unset, or has been destroyed, since
    /// Unity objects test false once destroyed.
    /// </summary>
    Transform Target
    {
        get
        {
            if (target)
            {
                return target;
            }
            else
            {
                return transform;
            }
        }
    }

    /// <summary>
    /// Every history slot starts at the target's pose, so the trail begins with zero length.
    /// </summary>
    void Start()
    {
        if (target == null)
        {
            target = transform;
        }

        linePoints = new Vector3[resolution + 1];
        dirRight = new Vector3[resolution + 1];
        dirUp = new Vector3[resolution + 1];
        for (int i = 0; i < linePoints.Length; i++)
        {
            linePoints[i] = Target.position;
            dirRight[i] = Target.right;
            dirUp[i] = Target.up;
        }

        CreateMesh(linePoints, dirRight, dirUp);

        if (material == null)
        {
            material = this.GetComponent<MeshRenderer>().material;
        }
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        // The copy runs from the end backwards so each slot takes the next-newer value before that
        // value is overwritten; the oldest pose drops off.
        for (int i = linePoints.Length - 1; i > 0; i--)
        {
            linePoints[i] = linePoints[i - 1];
            dirRight[i] = dirRight[i - 1];
            dirUp[i] = dirUp[i - 1];
        }

        linePoints[0] = Target.position;
        dirRight[0] = Target.right;
        dirUp[0] = Target.up;

        for (int i = 1; i < linePoints.Length; i++)
        {
            // The loop walks forward, so each check compares against an already clamped neighbour.
            // For example, with spread 10 and resolution 20 the limit is 0.5. A gap of 2 gives
            // amount 0.25, which moves the point a quarter of the way out from its neighbour,
            // ending 0.5 away. The directions are blended with the same amount.
            if ((Mathf.Abs(Vector3.Distance(linePoints[i - 1], linePoints[i])) > spread / resolution))
            {
                float amount = spread / resolution / Mathf.Abs(Vector3.Distance(linePoints[i - 1], linePoints[i]));
                linePoints[i] = Vector3.Lerp(linePoints[i - 1], linePoints[i], amount);
                dirRight[i] = Vector3.Lerp(dirRight[i - 1], dirRight[i], amount);
                dirUp[i] = Vector3.Lerp(dirUp[i - 1], dirUp[i], amount);
            }
        }

        UpdateMesh(linePoints, dirRight, dirUp);
    }

    Transform GetTarget()
    {
        if (this.Target != null)
        {
            return Target;
        }
        return this.transform;
    }

    void CreateMesh(Vector3[] linePoints, Vector3[] dirRight, Vector3[] dirUp)
    {
        mf = this.GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;

        // Each point becomes two vertices: the even index on the left side and the odd index on
        // the right.
        verticesArray = new Vector3[linePoints.Length * 2];
        normalsArray = new Vector3[linePoints.Length * 2];
        uvArray = new Vector2[linePoints.Length * 2];

        List<int> triangles = new List<int>();
        List<Color> colors = new List<Color>();

        for (int i = 0; i < linePoints.Length; i++)
        {
            var diff = dirRight[i] * width;
            verticesArray[i * 2] = linePoints[i] - diff;
            normalsArray[i * 2] = dirUp[i];
            // The color fraction is i / (Length - 1); with resolution 4, point 2 gets 0.5, halfway
            // between the two colors.
            var color = Color.Lerp(startColor, endColor, i * 1.0f / (linePoints.Length - 1));


            verticesArray[i * 2 + 1] = linePoints[i] + diff;
            normalsArray[i * 2 + 1] = dirUp[i];

            colors.Add(color);
            colors.Add(color);
        }

        // Each pair of neighbouring points forms a quad from triangles (i, i+1, i+3) and (i, i+3,
        // i+2). The i + 3 bound stops before the last pair, so N points give N - 1 quads.
        for (int i = 0; i < verticesArray.Length && (i + 3) < verticesArray.Length; i += 2)
        {
            triangles.Add(i);
            triangles.Add(i + 1);
            triangles.Add(i + 3);

            triangles.Add(i);
            triangles.Add(i + 3);
            triangles.Add(i + 2);
        }

        // These UVs only fill the mesh at build time; UpdateMesh replaces them every frame.
        for (int i = 0; i < verticesArray.Length; i += 2)
        {
            uvArray[i] = new Vector2(0f, 1f);
            uvArray[i + 1] = new Vector2(1f, 1f);
        }

        mesh.vertices = verticesArray;
        mesh.normals = normalsArray;
        mesh.uv = uvArray;
        mesh.colors = colors.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateBounds();
        mesh.MarkDynamic();
    }

    void UpdateMesh(Vector3[] lineSegmentPositions, Vector3[] lineSegmentRights, Vector3[] lineSegmentUps)
    {
        var currDist = 0f;

        // sum_distance drops by spread / move_time per second, so u = dis / spread drops by 1 /
        // move_time. With move_time 0.5 the texture scrolls two repeats per second.
        sum_distance -= Time.deltaTime * spread / move_time;
        float dis = currDist + sum_distance;

        for (int i = 0; i < lineSegmentPositions.Length; i++)
        {
            var diff = lineSegmentRights[i] * width;
            verticesArray[i * 2] = lineSegmentPositions[i] - diff;
            normalsArray[i * 2] = lineSegmentUps[i];

            verticesArray[i * 2 + 1] = lineSegmentPositions[i] + diff;
            normalsArray[i * 2 + 1] = lineSegmentUps[i];

            // dis accumulates the real length along the trail, so a fully stretched trail of
            // length spread spans exactly one UV repeat.
            dis += i == 0 ? 0f : Vector3.Distance(lineSegmentPositions[i], lineSegmentPositions[i - 1]);
            uvArray[i * 2] = new Vector2(dis / spread, 0);
            uvArray[i * 2 + 1] = new Vector2(dis / spread, 1);
        }

        mesh.vertices = verticesArray;
        mesh.normals = normalsArray;
        mesh.uv = uvArray;
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Skipped while the object is inactive. Otherwise every point collapses onto the target so the
    /// next frame does not draw a streak from an old position.
    /// </summary>
    public void reset()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        for (int i = 0; i < linePoints.Length; i++)
        {
            linePoints[i] = Target.position;
            dirRight[i] = Target.right;
            dirUp[i] = Target.up;
        }

        UpdateMesh(linePoints,dirRight,dirUp);
    }

    /// <summary>
    /// Clears the old trail first, then applies a pending shape only if it differs from the one
    /// already applied.
    /// </summary>
    public void draw()
    {
        reset();
        if (shape != preShape)
        {
            changePath();
        }
        isDraw = true;
    }
    public void stop()
    {
        isDraw = false;
    }
    /// <summary>
    /// Applies the shape at once through changePath, so a later draw normally finds shape and
    /// preShape equal.
    /// </summary>
    public void setPreShape(Shape shape)
    {
        preShape = shape;
        changePath();
    }

    /// <summary>
    /// The material is fetched here as well as in Start because setPreShape may be called before
    /// Start has run.
    /// </summary>
    private void changePath()
    {
        if (material == null)
        {
            material = this.GetComponent<MeshRenderer>().material;
        }
        shape = preShape;
        switch (shape)
        {
            case Shape.RECTANGLE:
                material.color = trail_colors[0];
                break;
            case Shape.TRIANGLE:
                material.color = trail_colors[1];
                break;
            case Shape.CIRCLE:
                material.color = trail_colors[2];
                break;
            case Shape.STAR:
                material.color = trail_colors[3];
                break;
        }
    }

    /// <summary>
    /// Any running blink is killed first so repeated calls never stack. Alpha fades to 0 over 0.25
    /// s and back to 1 over 0.25 s, and SetLoops(-1) repeats this every 0.5 s until InvincibleOff.
    /// </summary>
    public void Invincible()
    {
        if (invincible_trail_sequence != null)
        {
            invincible_trail_sequence.Kill();
            invincible_trail_sequence = null;
        }
        invincible_trail_sequence = DOTween.Sequence().Append(material.DOFloat(0f, "_Alpha", 0.25f)).Append(material.DOFloat(1f, "_Alpha", 0.25f)).SetLoops(-1);
    }

    /// <summary>
    /// Kills the flash and makes the trail whole again, wherever the fade stopped.
    /// </summary>
    public void InvincibleOff()
    {
        if (invincible_trail_sequence == null)
        {
            return;
        }
        invincible_trail_sequence.Kill();
        invincible_trail_sequence = null;
        material.SetFloat("_Alpha", 1f);
    }


    /// <summary>
    /// A null argument is accepted; Target then falls back to this object's transform.
    /// </summary>
    public void setTarget(Transform Target)
    {
        target = Target;
    }

    public void UpdateTexture()
    {
    }
}
