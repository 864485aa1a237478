/*
 * Knives box visitor that reacts only to magnet neighbours; everything else gets the base null.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnivesBoxVisitor : BoxVisitor {

    public KnivesBoxVisitor(Box box) : base(box) { }

    public override PriorityAction VisitMagnetBox (MagnetBox box)
    {
        return new PriorityAction(
            () => {
                // Run only at replay: the knives box targets the magnet, and the magnet's mass
                // becomes 100000 so physics contacts barely move it.
                box_.isMagneting = true;
                box_.magnetTarget = box.transform;
                box.rigidbody.mass = 100000;
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }
}
