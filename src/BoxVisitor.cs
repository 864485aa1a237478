/*
 * Base of the visitor family. Each box type's visitor holds its own box and returns a
 * PriorityAction describing how that box reacts to a visited neighbour, or null for no reaction.
 */
using UnityEngine;

public abstract class BoxVisitor {

    /// <summary>
    /// Looked up by tag in the constructor, so an object tagged Effects must exist whenever any
    /// visitor is built.
    /// </summary>
    protected Effects                   effects_;
    [HideInInspector]
    public Box                          box_;

    public BoxVisitor(Box box) {
        effects_ = Helpers.GetObjectWithTag("Effects").GetComponent<Effects>();
        box_ = box;
    }

    /// <summary>
    /// Every default returns null, which Trunk records as a placeholder and skips during replay.
    /// </summary>
    public virtual PriorityAction VisitBabyBox (BabyBox box) { return null; }
    public virtual PriorityAction VisitBbqBox (BbqBox box) { return null; }
    public virtual PriorityAction VisitCatBox (CatBox box) { return null; }
    public virtual PriorityAction VisitDishesBox (DishesBox box) { return null; }
    public virtual PriorityAction VisitKnivesBox (KnivesBox box) { return null; }
    public virtual PriorityAction VisitLamaBox (LamaBox box) { return null; }
    public virtual PriorityAction VisitMagnetBox (MagnetBox box) { return null; }
    public virtual PriorityAction VisitTVBox (TVBox box) { return null; }
    public virtual PriorityAction VisitUraniumBox (UraniumBox box) { return null; }
}
