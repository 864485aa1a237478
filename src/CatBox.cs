/*
 * Cat-type box: supplies its own visitor and sends visitors to their cat-box case.
 */
using UnityEngine;

/*
 * The Cat box.
 * */
public class CatBox : Box
{
    public override BoxVisitor GetVisitor()
    {
        return new CatBoxVisitor(this);
    }

    public override PriorityAction AcceptVisitor(BoxVisitor visitor)
    {
        return visitor.VisitCatBox(this);
    }
}
