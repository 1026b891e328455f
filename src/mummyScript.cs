/*
 * Enemy that walks left or right at 0.5 units per second, turning smoothly to face its way.
 * Touching a player or any listed obstacle tag reverses it, a Finish trigger removes it, and
 * Spikes replace it with killedObj at its position.
 */
using UnityEngine;

public class mummyScript : MonoBehaviour
{
    public GameObject killedObj;

    private bool movingLeft = true;

    void Update()
    {
        if (movingLeft)
        {
            // A factor of 7 * deltaTime covers part of the remaining turn each frame, so the
            // facing eases in rather than snapping.
            gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -90, 0), 7 * Time.deltaTime);
            transform.position += Vector3.left * Time.deltaTime * 0.5f;
        }
        else
        {
            gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), 7 * Time.deltaTime);
            transform.position += Vector3.right * Time.deltaTime * 0.5f;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "Feder" 
         || other.gameObject.tag == "UpPicker"|| other.gameObject.tag == "DontJump3"|| other.gameObject.tag == "DontJump2")
        {
            movingLeft = !movingLeft;
        }
        else if (other.gameObject.tag == "Finish")
        {
            Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Spikes")
        {
            Instantiate(killedObj, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
