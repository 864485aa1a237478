/*
 * TV box visitor in which a magnet neighbour spawns an explosion at the TV box's position, with
 * default priority 5 and -20 points.
 */
using UnityEngine;
using System.Collections.Generic;

public class TVBoxVisitor : BoxVisitor {

    public TVBoxVisitor(Box box) : base(box) { }

    public override PriorityAction VisitMagnetBox (MagnetBox box)
    {
        return new PriorityAction(
            () => {
                Object.Instantiate(effects_.explosion, box_.transform.position, Quaternion.identity);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }
}
