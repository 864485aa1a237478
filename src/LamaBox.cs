using UnityEngine;

/*
 * Represents a game box that can be picked up, shake and randomly positioned through the level
 * */
public class LamaBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this box.
        return new LamaBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitLamaBox(this);
    }
}
