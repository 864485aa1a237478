/*
 * Lama box visitor in which a BBQ neighbour spawns fire at the lama box and a uranium neighbour
 * makes it glow, both at priority 5 and -20 points; other neighbours give null.
 */
using UnityEngine;
using System.Collections.Generic;

public class LamaBoxVisitor : BoxVisitor {

    public LamaBoxVisitor (Box box) : base(box) { }

    public override PriorityAction VisitBbqBox (BbqBox box)
    {
        return new PriorityAction(
            () => {
                Object.Instantiate(effects_.fire, box_.transform.position, Quaternion.identity);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }

    public override PriorityAction VisitUraniumBox (UraniumBox box)
    {
        return new PriorityAction(
            () => {
                box.MakeBoxGlow(box_);
            },
            new KeyValuePair<Texture2D, Texture2D>(box_.logo, box.logo));
    }
}
