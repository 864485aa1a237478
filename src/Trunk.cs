/*
 * Collects the boxes inside a trigger volume. At game end it moves the camera, asks each box's
 * visitor about every adjacent box, and replays the resulting actions in ascending priority, one
 * every timeBetweenResolution seconds. PriorityAction carries the deferred action, its priority,
 * its points and a pair of logos. For each action Trunk adds the points to Game, shows a
 * PointText, tints both boxes' BoxTag red and records the logos. ResolveBoxInteractions is a
 * coroutine that must be started with StartCoroutine, and at its end it sets the Game flags that
 * show the score and the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PriorityAction
{
    public System.Action                           action { get; set; }
    public int                                     priority { get; set; }
    public int                                     point { get; set; }
    public KeyValuePair<Texture2D, Texture2D>      logos;

    /// <summary>
    /// Defaults to priority 5 and -20 points.
    /// </summary>
    public PriorityAction(System.Action action, KeyValuePair<Texture2D, Texture2D> logos_)
    {
        this.action = action;
        this.priority = 5;
        this.point = -20;
        this.logos = logos_;
    }

    /// <summary>
    /// Keeps the default of -20 points.
    /// </summary>
    public PriorityAction(System.Action action, int priority, KeyValuePair<Texture2D, Texture2D> logos_)
    {
        this.action = action;
        this.priority = priority;
        this.point = -20;
        this.logos = logos_;
    }

    public PriorityAction(System.Action action, int priority, int point, KeyValuePair<Texture2D, Texture2D> logos_)
    {
        this.action = action;
        this.priority = priority;
        this.point = point;
        this.logos = logos_;
    }
}

public class Trunk : MonoBehaviour
{
    public GameObject                   pointText;
    public float                        timeBetweenResolution = 0.5f;

    /// <summary>
    /// Keyed by GameObject instance id, so a box that triggers enter twice is stored once.
    /// </summary>
    private Dictionary<int, Box>        boxesInTrunk;
    private Game                        game;
    private Transform                   endGameTarget;

    /// <summary>
    /// Never returns 0, so equal priorities are never treated as duplicate keys and
    /// SortedDictionary.Add does not throw; the order among equal priorities is left to the tree.
    /// </summary>
    private class PriorityComparer : IComparer<PriorityAction>
    {
        public int Compare(PriorityAction i1, PriorityAction i2)
        {
            // E.g. priorities 5 and 10 give -1, so 5 sorts first; 10 and 5 give 1; a null argument
            // gives -1.
            return (i1 == null || i2 == null || i1.priority <= i2.priority) ? -1 : 1;
        }
    }

    void Awake ()
    {
        game = Helpers.GetObjectWithTag("Game").GetComponent<Game> ();
        // Found by name, so an object named EndGameTarget must exist when Awake runs.
        endGameTarget = GameObject.Find("EndGameTarget").transform;
    }

    void Start ()
    {
        boxesInTrunk = new Dictionary<int, Box> ();
    }

    void OnTriggerEnter (Collider collider)
    {
        if (Helpers.CheckObjectTag (collider.gameObject, "Box")) {
            int instanceId = collider.gameObject.GetInstanceID ();

            if (!boxesInTrunk.ContainsKey (instanceId)) {
                boxesInTrunk.Add (instanceId, collider.gameObject.GetComponent<Box> ());
            }
        }
    }

    void OnTriggerExit (Collider collider)
    {
        if (Helpers.CheckObjectTag (collider.gameObject, "Box")) {
            int instanceId = collider.gameObject.GetInstanceID ();

            if (boxesInTrunk.ContainsKey (instanceId)) {
                boxesInTrunk.Remove (instanceId);
            }
        }
    }

    public IEnumerator ResolveBoxInteractions ()
    {
        // Both camera coroutines run alongside this one, and the 3-second wait comes before any
        // interaction is collected.
        StartCoroutine(Helpers.MoveToPosition(Camera.main.transform, endGameTarget.position, 1));
        StartCoroutine(Helpers.TurnToDirection(Camera.main.transform, -Vector3.right, 1, Vector3.up));
        yield return new WaitForSeconds (3);

        SortedDictionary<PriorityAction, int> interactions = new SortedDictionary<PriorityAction, int> (new PriorityComparer ());
        // Indexed by idx: each visited box and neighbour pair takes one slot, whether or not its
        // action is null, and the action's dictionary value points back to that slot.
        List<KeyValuePair<GameObject, GameObject>> pairs = new List<KeyValuePair<GameObject, GameObject>>();
        Dictionary<PriorityAction, Vector3> interactionPositions = new Dictionary<PriorityAction, Vector3>();

        int idx = 0;
        foreach (KeyValuePair<int, Box> boxEntry in boxesInTrunk) {
            Box box = boxEntry.Value;

            foreach (KeyValuePair<int, Box> neighbourEntry in box.adjacentBoxes) {
                Box neighbour = neighbourEntry.Value;

                // The trunk box's visitor is offered to the neighbour, whose AcceptVisitor returns
                // the reaction or null.
                BoxVisitor visitor = box.GetVisitor();
                PriorityAction priorityAction = neighbour.AcceptVisitor(visitor);

                if (priorityAction == null) {
                    // A null reaction still gets a placeholder entry with value -1, so idx keeps
                    // in step with pairs; the replay loop skips it.
                    interactions.Add (new PriorityAction(() => {}, new KeyValuePair<Texture2D, Texture2D>(null, null)), -1);
                } else {
                    interactions.Add (priorityAction, idx);
                    // The point text later appears at the visiting box's position.
                    interactionPositions.Add(priorityAction, box.transform.position);
                }

                pairs.Add(new KeyValuePair<GameObject, GameObject> (box.gameObject, neighbour.gameObject));
                idx += 1;
            }
        }

        foreach (KeyValuePair<int, Box> boxEntry in boxesInTrunk) {
            // Each box's Mesh_Box child is hidden before replay; boxes without one are left as
            // they are.
            Transform boxMesh = boxEntry.Value.transform.Find("Mesh_Box");

            if (boxMesh != null) {
                boxMesh.renderer.enabled = false;
            }
        }

        // Runs in comparer order, lowest priority first, e.g. fire at 5 before squashing at 10.
        foreach (KeyValuePair<PriorityAction, int> interaction in interactions) {
            if (interaction.Value == -1) {
                continue;
            }
        
            interaction.Key.action();
            game.points += interaction.Key.point;

            // Only real actions were given positions, so placeholders never create text.
            if (interactionPositions.ContainsKey(interaction.Key)) {
                GameObject pt = (GameObject)Instantiate(pointText);
                PointText ptScript = pt.GetComponent<PointText>();
                ptScript.Init(interactionPositions[interaction.Key], interaction.Key.point);
            }
            // The value is the idx recorded during collection, which selects the box and neighbour
            // that produced this action.
            KeyValuePair<GameObject, GameObject> pair = pairs [interaction.Value];
            Transform keyBoxTag = pair.Key.transform.Find("BoxTag");
            Transform valueBoxTag = pair.Value.transform.Find("BoxTag");

            if (keyBoxTag != null && keyBoxTag.renderer != null) {
                keyBoxTag.renderer.material.SetColor("_Color", Color.red);
            }

            if (valueBoxTag != null && valueBoxTag.renderer != null) {
                valueBoxTag.renderer.material.SetColor("_Color", Color.red);
            }

            // Logos reach game.logos in replay order.
            game.logos.Add(interaction.Key.logos);
            // The pause lets each effect and its point text appear in turn.
            yield return new WaitForSeconds (timeBetweenResolution);
        }

        // Set only after every action has been replayed.
        game.showScore = true;
        game.showButton = true;
    }

    public int GetBoxNumber ()
    {
        return boxesInTrunk.Count;
    }
}
