using UnityEngine;

/// <summary>
/// Uses only the base class, so uranium reacts only when visited by another box.
/// </summary>
public class UraniumBoxVisitor : BoxVisitor {

    public UraniumBoxVisitor(Box box) : base(box) { }
}
