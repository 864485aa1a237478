/*
 * Visitor for BBQ boxes; it overrides nothing, so every visit returns null.
 */
using UnityEngine;

public class BbqBoxVisitor : BoxVisitor {

    public BbqBoxVisitor(Box box) : base(box) { }
}
