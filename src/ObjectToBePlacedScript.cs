/*
 * Drives one level-builder piece from pick-up to placement. While number is not -1 the piece is
 * held: each frame it snaps to the mouse on a whole-unit grid and turns on scroll. Left click or
 * LeftAlt drops it, and Escape or right click throws it away. Contacts with PROTOTYPE-tagged
 * colliders swap in toDeleteMaterial and show deleteText, and a drop while that text shows
 * destroys the piece. insertToBeCombinedObject links up to four pieces accepted by typeCheck and
 * briefly draws a line to each. The static LevelBuilderInterface.isHoveringObject is set every
 * held frame and cleared on drop or destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ObjectToBePlacedScript : MonoBehaviour
{

    /// <summary>
    /// Piece type id; compared with 23, 28 and 35 in Awake and typeCheck, and read from other
    /// pieces' root objects when linking.
    /// </summary>
    public int initialNumber;

    [SerializeField]
    private Material defaultMat;


    [SerializeField]
    private Material toDeleteMaterial;

    public GameObject deleteText;

    public GameObject meshRenderer;


    [SerializeField]
    private bool canBeRotated;

    [SerializeField]
    private bool only180Rotation;
    /// <summary>
    /// -1 means the piece is not held; any other value makes Update move it with the mouse and
    /// makes the trigger handlers react.
    /// </summary>
    public int number = -1;



    /// <summary>
    /// Link slots filled from index 0 upward; the first null slot marks the end of the used ones.
    /// </summary>
    public GameObject[] connectedObjs = new GameObject[4];

    [SerializeField]
    private Material mat;

    public TextMesh indikator;

    public string meshMoverDirectionIndicator;

    // How many placed objects the held object overlaps; it stays marked until it leaves them all.
    private int overlapping;


    public void changeIndicator()
    {
        // Cycles the shown digit 1, 2, 3, 1: "3" gives 3 % 3 + 1 = 1 and "2" gives 2 % 3 + 1 = 3;
        // the text must already parse as an integer or int.Parse throws.
        indikator.text = "" + ((int.Parse(indikator.text) % 3) + 1);
        this.GetComponent<AudioSource>().Play();
    }

    void Awake()
    {
        if (initialNumber == 28)
        {
            LevelBuilderInterface bf = GameObject.FindGameObjectWithTag("HasLevelBuilderScript").GetComponent<LevelBuilderInterface>();
            // For type 28 the toggles are read in the order up, down, left, right, so with just up
            // and right on the string becomes "1001".
            meshMoverDirectionIndicator = "";
            if(bf.upMove.isOn)
            {
                meshMoverDirectionIndicator += "1";
            }
            else
            {
                meshMoverDirectionIndicator += "0";
            }
            if (bf.downMove.isOn)
            {
                meshMoverDirectionIndicator += "1";
            }
            else
            {
                meshMoverDirectionIndicator += "0";
            }
            if (bf.leftMove.isOn)
            {
                meshMoverDirectionIndicator += "1";
            }
            else
            {
                meshMoverDirectionIndicator += "0";
            }
            if (bf.rightMove.isOn)
            {
                meshMoverDirectionIndicator += "1";
            }
            else
            {
                meshMoverDirectionIndicator += "0";
            }
        }

        // Captures the starting material before deleteObj can replace it, so notDeleteObj has
        // something to restore; pieces with a meshRenderer object use its skinned mesh instead.
        if (meshRenderer == null)
        {
            defaultMat = gameObject.GetComponentInChildren<MeshRenderer>().material;
        }
        else
        {
            defaultMat = meshRenderer.GetComponentInChildren<SkinnedMeshRenderer>().material;
        }
    }

    public void deleteObj()
    {
        
        if (meshRenderer == null)
        {
            
            gameObject.GetComponentInChildren<MeshRenderer>().material = toDeleteMaterial;
           
        }
        else
        {
            meshRenderer.GetComponentInChildren<SkinnedMeshRenderer>().material = toDeleteMaterial;
          
           
        }
        deleteText.SetActive(true);
    }

    public void notDeleteObj()
    {
        if (meshRenderer == null)
        {
            gameObject.GetComponentInChildren<MeshRenderer>().material = defaultMat;
        }
        else
        {
            meshRenderer.GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMat;
        }
        deleteText.SetActive(false);
    }

    public IEnumerator waitAndRemove()
    {
        yield return new WaitForSeconds(1f);
        // Removes the link line one second after insertToBeCombinedObject drew it; the link itself
        // stays in connectedObjs.
        Destroy(this.GetComponent<LineRenderer>());
    }

    private bool typeCheck(int i)
    {
        // Types 23 and 35 accept partners of type 6 or 1, type 28 accepts type 22, and every other
        // type accepts any partner.
        if (initialNumber == 23 || initialNumber == 35)
        {

            if (i == 6 || i == 1)
            {
                return true;
            }
            return false;
        }
        if (initialNumber == 28)
        {

            if (i == 22)
            {
                return true;
            }
            return false;
        }
		return true;
    }

    public void insertToBeCombinedObject(GameObject obj)
    {
        // The partner's type is read from the ObjectToBePlacedScript on obj's root, so obj may be
        // a child of another piece.
        if(typeCheck(obj.transform.root.GetComponent<ObjectToBePlacedScript>().initialNumber))
        {
            // Stops at the first empty slot, so the duplicate check covers the filled slots before
            // it; with all four slots full nothing is added.
            for (int i = 0; i < 4; i++)
            {
                if (obj == connectedObjs[i])
                {
                    return;
                }
                if (connectedObjs[i] == null)
                {
                    // The line runs from this piece to the partner's position at the moment of
                    // linking and does not follow later moves.
                    this.gameObject.AddComponent<LineRenderer>();
                    this.GetComponent<LineRenderer>().widthMultiplier = 0.1f;
                    this.GetComponent<LineRenderer>().SetPosition(0, this.transform.position);
                    this.GetComponent<LineRenderer>().SetPosition(1, obj.transform.position);
                    GetComponent<LineRenderer>().material = mat;
                    connectedObjs[i] = obj;
                    StartCoroutine(waitAndRemove());
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (number!= -1)
        {


            LevelBuilderInterface.isHoveringObject = true;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                LevelBuilderInterface.isHoveringObject = false;
                Destroy(this.gameObject);
            }

            else if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.LeftAlt))
            {
                // Destroy takes effect at the end of the frame, so the lines below still run and
                // the drop sound plays for a discarded piece too.
                if (deleteText.activeInHierarchy)
                {
                    LevelBuilderInterface.isHoveringObject = false;
                    Destroy(this.gameObject);
                }
                number = -1;
                
                // Each drop lowers the source's pitch by 0.45, and nothing here resets it.
                this.gameObject.GetComponent<AudioSource>().pitch -= 0.45f;
                this.gameObject.GetComponent<AudioSource>().Play();

                LevelBuilderInterface.isHoveringObject = false;

            }
            else if (Input.GetMouseButtonDown(1))//Kill object
            {
                LevelBuilderInterface.isHoveringObject = false;
                Destroy(this.gameObject);
            }

            //rotation
            if (Input.GetAxis("Mouse ScrollWheel") != 0 && canBeRotated)
            {
                int add = 0;
                if(only180Rotation)
                {
                    // A scroll step turns the piece by 90 degrees, or 180 when only180Rotation is
                    // set, and deleteText turns the opposite way by the same amount.
                    add = 90;
                }
                deleteText.transform.rotation = Quaternion.Euler(deleteText.transform.eulerAngles.x, deleteText.transform.eulerAngles.y, deleteText.transform.eulerAngles.z - (90 + add));
                this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z + (90 + add));
            }
            // Mouse position goes to world space, is flattened to z = 0, shifted by +3 on x and
            // -2.55 on y, then rounded to whole units: a world point of (1.2, 4.0) becomes (4.2,
            // 1.45) and then (4, 1).
            Vector3 pos = Input.mousePosition;
            pos = Camera.main.ScreenToWorldPoint(pos);
            pos.z = 0;

            //Set the position
            pos.x += 3f;
            pos.y -= 2.55f;
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            this.transform.position = pos;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Each PROTOTYPE contact while held bumps the count and marks the piece for deletion.
        if (other.gameObject.tag == "PROTOTYPE" && number != -1)
        {
            overlapping++;
            deleteObj();
        }
    }

    void OnTriggerExit(Collider other)
    {
        // The && stops before --overlapping unless the piece is held, so the count drops only
        // while held; the mark clears when it reaches zero.
        if (other.gameObject.tag == "PROTOTYPE" && number != -1 && --overlapping == 0)
        {
            notDeleteObj();
        }
    }
}
