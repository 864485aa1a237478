using UnityEngine;

/*
 * The Bbq box.
 * */
public class BbqBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this box.
        return new BbqBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitBbqBox(this);
    }
}
