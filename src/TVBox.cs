/*
 * TV-type box: creates a TVBoxVisitor for itself and sends visitors to their VisitTVBox case.
 */
using UnityEngine;

/*
 * The TV Box.
 * */
public class TVBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        return new TVBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitTVBox(this);
    }
}
