/*
 * Moves a physics box each frame in one of several modes: it drifts toward a magnet target,
 * flattens while squashed, or, while held, follows a point in front of the main camera. A held box
 * can also bob in a sine wave for a set number of waves. Collision and trigger callbacks keep two
 * dictionaries keyed by the other box's instance id: which boxes touch this one, and from which
 * side. PickUp moves the box to a validator layer and turns off gravity; Drop restores both only
 * while validPosition is true. Subclasses plug in through the abstract visitor pair and the
 * OnStart and DoShake hooks.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * Represents a game box that can be picked up, shake and randomly positioned through the level
 * */
public abstract class Box : MonoBehaviour
{
    /*Set by the level manager*/
    [HideInInspector]
    public bool isPickedUp; //if the object is hold by the player
    /// <summary>
    /// Distance in front of the camera where a held box sits. Start resets it to 2.5, so any value
    /// assigned before Start is lost.
    /// </summary>
    [HideInInspector]
    public float parentRange_;
    [HideInInspector]
    public bool isShaking;
    [HideInInspector]
    public bool isSquashing;
	[HideInInspector]
	public bool isMagneting;
    [HideInInspector]
    public Transform magnetTarget;
    [HideInInspector]
    public Dictionary<int, Box> adjacentBoxes; //adjacent boxes
    /// <summary>
    /// Maps a touching box's instance id to a side: down when the first contact normal is within 60
    /// degrees of up, up when it is within 60 degrees of down, and right otherwise.
    /// </summary>
    public Dictionary<int, Vector3> adjacentBoxesCollisionDirections;
    
    //shaking variables
    private float currentWaveTime;
    /// <summary>
    /// Counts shake periods already completed. It is compared with numberOfShakeWaves to end the
    /// shake.
    /// </summary>
    private int currentWaveNumber;
    private float wavePeriod;
    private float initialHeight; //the initial height of the box

    /*Public variables*/
    public Texture2D logo;
    public float lerpSpeed = 6; //the speed used to reposition the box
    public int numberOfShakeWaves = 5;
    public float shakeWaveSpeed = 12;
    public float shakeWaveAmplitude = 0.25f;
    public Material invalidBoxPosition;
    public Material validBoxPosition;

    public AudioClip shakeSound;

    //validations
    private BoxCollider collisionCollider;

    //positioning/color
    private bool validPosition_;
    private Color normalColor;
    /// <summary>
    /// The setter does nothing unless the box is held. While held, it tints the box by multiplying
    /// its cached color with the valid or invalid material color; for example, white times red
    /// gives red. It also turns off shadow receiving until Update restores both once the box is no
    /// longer held.
    /// </summary>
    public bool validPosition
    {
        get
        {
            return validPosition_;
        }
        set
        {
            if (isPickedUp)
            {
                validPosition_ = value;
                if (validPosition_)
                {
                    renderer_.material.color = normalColor * validBoxPosition.color;
                }
                else
                {
                    renderer_.material.color = normalColor * invalidBoxPosition.color;
                }
                renderer_.receiveShadows = false;
            }
        }
    }

    //layers
    int boxLayer;
    int boxPositionValidator1Layer;

    Renderer renderer_;
    
    public abstract BoxVisitor GetVisitor();
    public abstract PriorityAction AcceptVisitor(BoxVisitor visitor);
    
    //initialization
    void Start()
    {
        //init vars
        parentRange_ = 2.5f;
        // With the default speed of 12, one period is about 0.083 s. The sine then reaches sin(1)
        // ≈ 0.84 times the amplitude, about 0.21 units, before the counter moves on, and five
        // waves last about 0.42 s.
        wavePeriod = 1f / shakeWaveSpeed;
        adjacentBoxes = new Dictionary<int, Box>();
        adjacentBoxesCollisionDirections = new Dictionary<int, Vector3>();

        //get the non-trigger collider. It will be used to validate the box position in the room
        BoxCollider[] boxColliders = gameObject.GetComponents<BoxCollider>();
        // If there are several non-trigger colliders, the last one found is kept.
        foreach (BoxCollider boxCollider in boxColliders)
        {
            if (!boxCollider.isTrigger)
            {
                collisionCollider = boxCollider;
            }
        }

        validPosition_ = true;
        
        //change the renderer. If the box has a child called Mesh_Box, then this child should be rendered instead of the box itself
        Transform content = transform.Find("Mesh_Box");
        if (content != null)
        {
            renderer_ = content.gameObject.renderer;
        }
        else
        {
            renderer_ = renderer;
        }
        // Must run after the renderer is chosen, because this cached color is what the tint
        // multiplies and what Update restores.
        normalColor = renderer_.material.color;

        //get the different layers
        boxLayer = LayerMask.NameToLayer("Box");
        boxPositionValidator1Layer = LayerMask.NameToLayer("BoxPositionValidator1");

        //let children override start
        OnStart();
    }

    /// <summary>
    /// Called at the end of Start, after the dictionaries, renderer and layers are ready.
    /// </summary>
    protected virtual void OnStart()
    {
        
    }

    //update
    void Update()
    {
        // The branches are exclusive and checked in order, so magnet pull overrides squashing, and
        // squashing overrides any held movement. A factor of 2·deltaTime closes about 3% of the
        // gap per frame at 60 fps.
        if (isMagneting && magnetTarget != null)
        {
            transform.position = Vector3.Lerp(transform.position, magnetTarget.position, 2 * Time.deltaTime);
        }
        else if (isSquashing)
        {
            // Lerping toward zero never reaches zero, so the box stops shrinking once its y scale
            // is at or below 0.1.
            if (transform.localScale.y > 0.1)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, 
                    new Vector3(transform.localScale.x, 0, transform.localScale.z), lerpSpeed * Time.deltaTime);
            }
        }
        else if (isPickedUp && !isShaking) //if its not shaking move it normally
        {
            //reposition the box
            transform.position = Vector3.Lerp(transform.position,
                Camera.main.transform.position + Camera.main.transform.forward * parentRange_,
                lerpSpeed * 3 * Time.deltaTime);

            //remove y axis rotatation so the box doesnt rotate with the player
            transform.rotation = Quaternion.Euler(0, Camera.main.transform.rotation.eulerAngles.y, 0);

            // Clearing both velocities each frame keeps the physics engine from fighting the
            // lerped position.
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }
        else if (isPickedUp && isShaking)
        {
            if (currentWaveTime >= wavePeriod)
            {
                currentWaveNumber++;
                currentWaveTime = 0;
            }

            // With numberOfShakeWaves at 0, the first shaking frame ends the shake at once and
            // plays the sound.
            if (currentWaveNumber == numberOfShakeWaves)
            {
                isShaking = false;
                currentWaveTime = 0;
                currentWaveNumber = 0;

                AudioSource.PlayClipAtPoint(shakeSound, transform.position);
            }
            else
            {
                // Position snaps to the camera point plus a vertical sine offset, with no lerp.
                // Rotation is not updated while shaking.
                float y = Mathf.Sin(currentWaveTime * shakeWaveSpeed) * shakeWaveAmplitude;

                Vector3 pickedupPosition = Camera.main.transform.position + Camera.main.transform.forward * parentRange_;

                transform.position = new Vector3(pickedupPosition.x, pickedupPosition.y + y, pickedupPosition.z);

                currentWaveTime += Time.deltaTime;
            }
        }
        else if (!isPickedUp)
        {
            //color the box
            renderer_.material.color = normalColor;
            // Runs every frame while not held, undoing any tint that validPosition left.
            renderer_.receiveShadows = true;
        }
    }

    public virtual void DoUpdate()
    {
        
    }

    /// <summary>
    /// Accepts either a collider tagged Box or a child whose parent is tagged Box. In the child
    /// case, the parent's id is recorded, so a multi-collider box counts as one neighbour. Only the
    /// first contact point decides the side.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject collisionObject = collision.collider.gameObject;
        if (Helpers.CheckObjectTag(collisionObject, "Box"))
        {
            //show
            AddAdjacentBox(collisionObject);

            //get where later when box is in the trunk
            if (collision.contacts.Length > 0)
            {
                int id = collisionObject.GetInstanceID();
                Vector3 normal = collision.contacts[0].normal;
                if (Vector3.Angle(normal, Vector3.up) < 60)
                {
                    adjacentBoxesCollisionDirections[id] = Vector3.down;
                }
                else if (Vector3.Angle(normal, Vector3.down) < 60)
                {
                    adjacentBoxesCollisionDirections[id] = Vector3.up;
                }
                else
                {
                    adjacentBoxesCollisionDirections[id] = Vector3.right;
                }
            }
		}
		else if (collisionObject.transform.parent != null)
		{
			if(Helpers.CheckObjectTag(collisionObject.transform.parent.gameObject, "Box"))
			{
				//show
				AddAdjacentBox(collisionObject.transform.parent.gameObject);
				
				//get where later when box is in the trunk
				if (collision.contacts.Length > 0)
				{
					int id = collisionObject.transform.parent.gameObject.GetInstanceID();
					Vector3 normal = collision.contacts[0].normal;
					if (Vector3.Angle(normal, Vector3.up) < 60)
					{
						adjacentBoxesCollisionDirections[id] = Vector3.down;
					}
					else if (Vector3.Angle(normal, Vector3.down) < 60)
					{
						adjacentBoxesCollisionDirections[id] = Vector3.up;
					}
					else
					{
						adjacentBoxesCollisionDirections[id] = Vector3.right;
					}
				}
			}
		}
    }

    /// <summary>
    /// The child branch relies on RemoveAdjacentBox to re-check the parent's tag, so untagged
    /// parents are ignored.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        GameObject collisionObject = collision.collider.gameObject;
        if (Helpers.CheckObjectTag(collisionObject, "Box"))
        {
            //hide
            RemoveAdjacentBox(collisionObject);
        }
		else if (collisionObject.transform.parent != null)
		{
			//hide
			RemoveAdjacentBox(collisionObject.transform.parent.gameObject);
		}
    }

    /// <summary>
    /// Trigger contacts register a neighbour but no side. GetAdjacentBoxCollisionDirection
    /// therefore returns zero for these neighbours.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        GameObject colliderObject = collider.gameObject;
        if (Helpers.CheckObjectTag(colliderObject, "Box"))
        {
            //show
            AddAdjacentBox(colliderObject);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        GameObject colliderObject = collider.gameObject;
        if (Helpers.CheckObjectTag(colliderObject, "Box"))
        {
            //hide
            RemoveAdjacentBox(colliderObject);
        }
    }

    /************ MUTATORS *****************/
    public void Shake()
    {
        // Only forwards to the hook. It does not set isShaking itself.
        DoShake();
    }

    /*Box functions*/
    protected virtual void DoShake()
    {
        
    }

    /// <summary>
    /// Turns off gravity so Update alone positions the box, and moves it to the validator layer
    /// until Drop.
    /// </summary>
    public void PickUp()
    {
        isPickedUp = true;
        rigidbody.useGravity = false;
        gameObject.layer = boxPositionValidator1Layer;
    }

    /// <summary>
    /// When the position is invalid, the box stays held, keeping its layer and no gravity, and the
    /// caller gets false.
    /// </summary>
    public bool Drop()
    {
        if (!validPosition)
        {
            return false;
        }

        rigidbody.useGravity = true;
        isPickedUp = false;
        gameObject.layer = boxLayer;
        return true;
    }

    public void RotateBox(float angle)
    {
        // Replaces the whole local rotation with a turn about the z axis. While the box is held
        // and not shaking, Update overwrites the rotation on the next frame.
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /*Accessors*/
    public Vector3 GetAdjacentBoxCollisionDirection(Box box)
    {
        // Looks up by GameObject id, the same key the collision handler stores, and returns zero
        // when no side was recorded.
        int boxId = box.gameObject.GetInstanceID();
        if (!adjacentBoxesCollisionDirections.ContainsKey(boxId))
        {
            return Vector3.zero;
        }
        else
        {
            return adjacentBoxesCollisionDirections[boxId];
        }
    }

    void AddAdjacentBox(GameObject obj)
    {
        int id = obj.GetInstanceID();
        // The guard skips duplicates, since contacts with the same box can enter more than once.
        if (!adjacentBoxes.ContainsKey(id))
        {
            adjacentBoxes.Add(id, obj.GetComponent<Box>());
        }
    }

    void RemoveAdjacentBox(GameObject obj)
    {
        // Clears both maps, so a box that leaves loses its side entry along with its neighbour
        // entry.
        if (Helpers.CheckObjectTag(obj, "Box"))
        {
            int id = obj.GetInstanceID();
            if (adjacentBoxes.ContainsKey(id))
            {
                adjacentBoxes.Remove(id);
            }

            if (adjacentBoxesCollisionDirections.ContainsKey(id))
            {
                adjacentBoxesCollisionDirections.Remove(id);
            }
        }
    }
}
