/*
 * Builds a cat box's reactions to neighbours as PriorityAction objects whose actions do nothing
 * until Trunk replays them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Same reactions as BabyBoxVisitor: fire from BBQ, squashing under Lama or TV only from above,
/// and glow from uranium.
/// </summary>
public class CatBoxVisitor : BoxVisitor {

    public CatBoxVisitor (Box box) : base(box) { }

    /// <summary>
    /// Fire spawns at this box's position, not at the BBQ box's, with default priority 5 and -20
    /// points.
    /// </summary>
    public override PriorityAction VisitBbqBox (BbqBox box) {
        return new PriorityAction(
            () => {
                Object.Instantiate(effects_.fire, box_.transform.position, Quaternion.identity);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }

    public override PriorityAction VisitLamaBox (LamaBox box) {
        // Squashing needs the collision direction to equal Vector3.up exactly; any other direction
        // falls back to the base null.
        if (box_.GetAdjacentBoxCollisionDirection(box) == Vector3.up)
        {
            // Priority 10 sorts after the default 5, so in Trunk's ascending replay squashing runs
            // after fire and glow.
            return new PriorityAction(
                () => {
                    box_.isSquashing = true;
                },
                10,
                new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
        }

        return base.VisitLamaBox(box);
    }

    public override PriorityAction VisitTVBox (TVBox box) {
        if (box_.GetAdjacentBoxCollisionDirection(box) == Vector3.up)
        {
            return new PriorityAction(
                () => {
                    box_.isSquashing = true;
                },
                10,
                new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
        }

        return base.VisitTVBox(box);
    }

    public override PriorityAction VisitUraniumBox (UraniumBox box) {
        return new PriorityAction(
            () => {
                // The glow is applied by the uranium neighbour to this box.
                box.MakeBoxGlow(box_);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }
}
