using UnityEngine;

/*
 * This kind of box has 2 parts: its makes the player loose if the box is directly adjacent to the flammable box
 * and also can make other boxes already in the trunk glow
 * */
[RequireComponent(typeof(GlowController))]
public class UraniumBox : Box
{
    //the glow color
    public Color glowColor;

    //the glow controller
    private GlowController glow;
    public float glowSpeed = 0.5f;
    public float maxGlow = 0.1f;

    //BOX IMPLEMENTATIONS
    public override BoxVisitor GetVisitor()
    {
        return new UraniumBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitUraniumBox(this);
    }

    protected override void OnStart()
    {
        glow = GetComponent<GlowController>();
    }

    protected override void DoShake()
    {
        // Shaking starts one grow-and-shrink glow pulse on the uranium box itself.
        glow.isGlowing = true;
    }

    public void MakeBoxGlow(Box box)
    {
        // The neighbour gets its glow settings from this box. isGlowing is set after AddComponent,
        // whose Awake clears the flag, so the pulse still starts.
        box.gameObject.AddComponent<GlowController>();
        GlowController glow = box.gameObject.GetComponent<GlowController>();
        glow.isGlowing = true;
        glow.glowColor = glowColor;
        glow.glowSpeed = glowSpeed;
        glow.maxGlowOutline = maxGlow;
    }
}
