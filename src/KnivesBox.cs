using UnityEngine;

/*
 * Represents a game box that can be picked up, shake and randomly positioned through the level
 * */
public class KnivesBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this knives box.
        return new KnivesBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitKnivesBox(this);
    }
}
