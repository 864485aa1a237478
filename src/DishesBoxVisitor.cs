/*
 * Dishes box visitor that squashes only when a Lama or TV neighbour meets it from direction
 * Vector3.up, at priority 10; every other neighbour gets the base null.
 */
using UnityEngine;
using System.Collections.Generic;

public class DishesBoxVisitor : BoxVisitor {

    public DishesBoxVisitor(Box box) : base(box) { }

    public override PriorityAction VisitLamaBox (LamaBox box) {
        // Exact vector equality, so down or sideways contacts fall through to the base null.
        if (box_.GetAdjacentBoxCollisionDirection(box) == Vector3.up) {
            return new PriorityAction(
                () => {
                    box_.isSquashing = true;
                },
                10,
                new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
        }

        return base.VisitLamaBox(box);
    }

    public override PriorityAction VisitTVBox (TVBox box)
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
}
