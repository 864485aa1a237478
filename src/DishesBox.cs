using UnityEngine;

/*
 * Represents a game box that can be picked up, shake and randomly positioned through the level
 * */
public class DishesBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        // Each call returns a fresh visitor bound to this dishes box.
        return new DishesBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitDishesBox(this);
    }
}
