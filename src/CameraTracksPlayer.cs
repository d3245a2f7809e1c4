/*
 * Moves the camera each frame so its horizontal distance to the Player-tagged object stays as it
 * was at Start; vertical position is left alone.
 */
using UnityEngine;

public class CameraTracksPlayer : MonoBehaviour
{
 private Transform player;
 private float offsetX;
     void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
         if (go == null)
        {
            Debug.LogError("no player errror");
            return;
        }
        player = go.transform;
        offsetX = transform.position.x - player.position.x;
    }
 

 void Update()
 {
     if (player != null)
     {

         Vector3 pos = transform.position;
            pos.x = player.position.x + offsetX;
         transform.position = pos;
     }
 }
}
