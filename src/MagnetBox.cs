using UnityEngine;

/*
 * A special box, that acts like a magnet
 * */
public class MagnetBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this magnet box.
        return new MagnetBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitMagnetBox(this);
    }
}
