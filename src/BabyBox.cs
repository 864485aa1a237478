using UnityEngine;

/*
 * The Baby box.
 * */
public class BabyBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this box.
        return new BabyBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitBabyBox(this);
    }
}
