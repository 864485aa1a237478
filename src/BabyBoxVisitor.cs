using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reactions when a BabyBox visits its neighbours: a BBQ neighbour makes fire, Lama or TV
/// neighbours set squashing only when collided from above, and a uranium neighbour makes the box
/// glow.
/// </summary>
public class BabyBoxVisitor : BoxVisitor {

    public BabyBoxVisitor(Box box) : base(box) { }

    public override PriorityAction VisitBbqBox(BbqBox box)
    {
        return new PriorityAction(
            () => {
                Object.Instantiate(effects_.fire, box_.transform.position, Quaternion.identity);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }

    public override PriorityAction VisitLamaBox(LamaBox box)
    {
        // Applies only when the collision direction is exactly Vector3.up. Any other direction
        // falls back to the base class, which returns null.
        if (box_.GetAdjacentBoxCollisionDirection(box) == Vector3.up) {
            return new PriorityAction(
                () => {
                    box_.isSquashing = true;
                },
                10,
                new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
        }

        // The base class returns null, meaning no reaction.
        return base.VisitLamaBox(box);
    }

    public override PriorityAction VisitTVBox(TVBox box)
    {
        if (box_.GetAdjacentBoxCollisionDirection(box) == Vector3.up) {
            return new PriorityAction(
                () => {
                    box_.isSquashing = true;
                },
                10,
                new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
        }

        return base.VisitTVBox(box);
    }

    /// <summary>
    /// Uses the default priority 5 and -20 points.
    /// </summary>
    public override PriorityAction VisitUraniumBox(UraniumBox box)
    {
        return new PriorityAction(
            () => {
                box.MakeBoxGlow(box_);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }
}
