using UnityEngine;

//controls the glow effect of an object
public class GlowController : MonoBehaviour
{

    //rendering
    private Material glowMaterial;
    private MeshFilter meshFilter_;
    private Vector3 contentScale;
    private Vector4 row1;
    private Vector4 row2;
    private Vector4 row3;

    //general colors for the glow effect. Outline is the max glow for the outline
    public Color glowColor;
    /// <summary>
    /// In practice this is the seconds per half-pulse: the outline grows for glowSpeed seconds,
    /// then shrinks for the same time.
    /// </summary>
    public float glowSpeed = 1f; //the speed for the glowing effect (ie: How fast the effect goes from 0 to max intensity)
    /// <summary>
    /// The peak outline is maxGlowOutline*glowSpeed. With the uranium defaults of 0.1 and 0.5, that
    /// is 0.05.
    /// </summary>
    public float maxGlowOutline = 0.1f;

    //normal flags
    [HideInInspector]
    public bool isGlowing;
    private float currentGlowTime;
    private float currentOutline;
    private float glowStep;
    private bool retract;
    
    void Awake()
    {
        // Awake runs inside AddComponent, so a caller can set isGlowing right after adding this
        // component.
        isGlowing = false;
    }

    void Start()
    {
        //setup the shader properties
        glowMaterial = new Material(Shader.Find("Hidden/GlowShader"));

        //set the outline color
        glowMaterial.SetVector("_Outline", new Vector4(glowColor.r, glowColor.g, glowColor.b, 0));

        // The object needs a child tagged Content with a MeshFilter; its scale is passed to the
        // shader.
        GameObject obj = Helpers.GetObjectWithTagInChildren("Content", this.gameObject);
        meshFilter_ = obj.GetComponent<MeshFilter>();

        contentScale = obj.transform.localScale;
        row1 = new Vector4();
        row2 = new Vector4();
        row3 = new Vector4();
    }

    void Update()
    {
        //if the effect is going
        if (isGlowing)
        {
            currentGlowTime += Time.deltaTime;
            float step = maxGlowOutline * Time.deltaTime;
            if (!retract)
            {
                currentOutline += step;
            }
            else
            {
                currentOutline -= step;
            }
            glowMaterial.SetVector("_Outline", new Vector4(glowColor.r, glowColor.g, glowColor.b, currentOutline));
            glowMaterial.SetVector("_NormalScaleFactor", new Vector4(contentScale.x, contentScale.y, contentScale.z, 1));
            // DrawMesh draws for this frame only, so the outline shows only while isGlowing keeps
            // this running.
            Graphics.DrawMesh(meshFilter_.mesh, transform.position, transform.rotation, glowMaterial, LayerMask.NameToLayer("Default"));

            if (currentGlowTime >= glowSpeed)
            {
                if (!retract)
                {
                    retract = true;
                    currentGlowTime = 0;
                }
                else
                {
                    retract = false;
                    isGlowing = false;
                    // Reset to zero so the next pulse starts with no outline.
                    currentOutline = 0;
                    currentGlowTime = 0;
                    glowMaterial.SetVector("_Outline", new Vector4(glowColor.r, glowColor.g, glowColor.b, currentOutline));
                }
            }
        }
    }
}
