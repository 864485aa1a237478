/*
 * Magnet box visitor with no overrides, so it returns null for every neighbour.
 */
using UnityEngine;

public class MagnetBoxVisitor : BoxVisitor {

    public MagnetBoxVisitor(Box box) : base(box) { }
}
