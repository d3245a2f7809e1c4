/*
 * Drives an endless side-scroller from trigger hits and owns its score, music, spawning and
 * game-over flow. Each sky or road panel that enters this object's trigger is moved ahead by eight
 * panel widths, and sky panels get a new background animation on the way. Road hits count
 * distance, and every tenth one schedules enemy and item spawns. Achievement progress is reported
 * every two seconds until GameOver is set, and Update then runs the one-time ending: music, saved
 * scores, a fade and the scene load.
 */
using UnityEngine;
using System; // Action
using UnityEngine.SocialPlatforms;

public class BGLooper : MonoBehaviour
{
public int totalKM = 0;
/// <summary>
/// Cycles from 0 to 100 and back to 0, one step per ten road hits; values up to 55 pick the first
/// background set.
/// </summary>
private int internKM = 0;
/// <summary>
/// Recycled panels jump this many widths ahead, so it must match the number of panels laid end to
/// end.
/// </summary>
private int numBGPanels = 8;
/// <summary>
/// Counts road hits from 1 to 10; distance goes up on every even count, so once per two panels.
/// </summary>
int roadCount = 0;
/// <summary>
/// Counts completed ten-hit road cycles; 18 spawns a bonus item and 20 resets it and may arm cogul.
/// </summary>
int accelCount = 0;
public GameObject thePlayer;
/// <summary>
/// Last sky roll, kept so two recycled sky panels in a row never roll the same number.
/// </summary>
int lastDado =0;
public GameObject score;
/// <summary>
/// Makes the game-over block in Update run only once.
/// </summary>
bool gameOverSet = false;
int enemyOnScreen = 0;
public GameObject EnemyKombi;
public GameObject EnemyEye;
public GameObject item;
public AudioClip audioOne;
public AudioClip audioTwo;
public AudioClip audioThree;
public AudioClip gameOverSound;
public BoxCollider2D eternalFloored;
public bool GameOver = false;
bool soundPlaying = false;
/// <summary>
/// When true, the next itemAttack spawns one item at a fixed spot instead of rolling.
/// </summary>
bool cogul = false;
string leaderboard ;
string achiev50;
string achiev100;
string achiev1000;
string achiev10000;
string achiev50000;
bool lowScreen=false;
public Animator blackScreener;




	// Use this for initialization
	void Start ()
    {
        if (Camera.main.pixelHeight < 700)
        {
            lowScreen = true;

        }

    leaderboard ="LEADERBOARD_ID";
achiev50 = "ACHIEVEMENT_50_ID";
achiev100 ="ACHIEVEMENT_100_ID";
achiev1000 = "ACHIEVEMENT_1000_ID";
achiev10000 = "ACHIEVEMENT_10000_ID";
achiev50000 = "ACHIEVEMENT_50000_ID";
Achecker();
    }

/// <summary>
/// Starts the fade animation; the scene load waits 0.61 s so the fade can play first.
/// </summary>
void passedGO()
{
blackScreener.SetTrigger("gameover");
Invoke("gameOvered",0.61f);

}

void gameOvered()
{
Application.LoadLevel("gameOver");		


}


/// <summary>
/// Integer division makes each test a threshold: totalKM 120 gives 120/100 = 1, so the 50 and 100
/// checks report full progress and the higher ones don't.
/// </summary>
void Achievs(){
if(totalKM/ 50 < 1)
{

}
else
{
Social.ReportProgress(achiev50,100.0, (bool success) => {
Debug.Log(success ? "Reported achiev50 successfully" : "Failed to report achiev50");
});


}

if(totalKM/ 100 < 1)
{

}
else
{

Social.ReportProgress(achiev100,100.0, (bool success) => {
Debug.Log(success ? "Reported achiev100 successfully" : "Failed to report achiev");
});


}


if(totalKM/ 1000 < 1)
{
}
else
{
Social.ReportProgress(achiev1000,100.0, (bool success) => {
Debug.Log(success ? "Reported achiev1000 successfully" : "Failed to report achiev");
});


}


if(totalKM/ 10000 < 1)
{
}
else
{
Social.ReportProgress(achiev10000,100.0, (bool success) => {
Debug.Log(success ? "Reported achiev successfully" : "Failed to report achiev");
});


}


if(totalKM/ 50000 < 1)
{
}
else
{
Social.ReportProgress(achiev50000,100.0, (bool success) => {
Debug.Log(success ? "Reported achiev successfully" : "Failed to report achiev");
});


}


}
	/// <summary>
	/// Runs at once from Start and then re-invokes itself every 2 s; once GameOver is true it stops
	/// scheduling itself.
	/// </summary>
	void Achecker(){
	
	if(!GameOver){
	Achievs();
	Invoke("Achecker",2f);
	
	}
	
		}

	// Update is called once per frame
	void Update ()
    {
        // The first frame after GameOver is set: final achievements, game-over sound, saved
        // scores, then a delayed fade.
        if (GameOver && !gameOverSet)
        {
            Achievs();
        audio.Stop();
        audio.clip = gameOverSound;
        audio.loop = false;
        audio.Play();

        // PlayerPrefs.GetInt returns 0 for a missing key, so the first finished run counts as a
        // new high score.
        if(totalKM>PlayerPrefs.GetInt("high")){
             Social.ReportScore (totalKM, leaderboard, (bool success) => {
         Debug.Log(success ? "Reported score successfully" : "Failed to report score");
         });
        PlayerPrefs.SetInt("high",totalKM);
         PlayerPrefs.SetInt("actual",totalKM);

        }
        else{
          PlayerPrefs.SetInt("actual",totalKM);

        }

        // A player status other than "normal" gets a longer wait (0.95 s instead of 0.5 s) before
        // the fade.
        float fadea =0.5f;
        if(thePlayer.GetComponent<PlayerScript>().status != "normal")
        {fadea = 0.95f;}
        thePlayer.GetComponent<PlayerScript>().gameOver();
        Invoke("passedGO",fadea);
        gameOverSet = true;
        }
        else if (GameOver && gameOverSet)
        {
        }
        else{

     // soundPlaying is never cleared here, so one track is picked once, after the player's game
     // has started.
     if (!soundPlaying && thePlayer.GetComponent<PlayerScript>().gameStarted)
     {

       // Unity's integer Random.Range excludes the upper bound, so this gives 1, 2 or 3.
       int randomSound = UnityEngine.Random.Range(1, 4);
       audio.volume = 0.45f;

        if (randomSound == 1)
        {

            audio.clip = audioOne;
             
        }
        else if (randomSound == 2)
        {

            audio.clip = audioTwo;


        }

        else if (randomSound == 3)
        {

            audio.clip = audioThree;


        }

        audio.Play();
        soundPlaying = true;
      }
    }

     

    }
void OnTriggerEnter2D(Collider2D collider)
{


// Enemies that reach this trigger are removed and taken off the on-screen count.
if(collider.tag == "enemy")
{
enemyOnScreen = enemyOnScreen - 1;
Destroy(collider.gameObject);
} 




if(collider.name == "sky"){

 // With the exclusive upper bound, rolls run from 1 to 6, one per switch case.
 int rango = 7;
 int dado = UnityEngine.Random.Range(1,rango);
// Sky part
        do
        {
          // Rolls again until the result differs from the previous sky roll.
          dado = UnityEngine.Random.Range(1,rango);
        }while (dado == lastDado);

                // The cast needs a BoxCollider2D on the panel; any other collider type would throw
                // here.
                float colliderWidth = ((BoxCollider2D)collider).size.x;
                // move sky panel to the right side
                Vector3 skyPos = new Vector3(collider.transform.position.x, 
                                                collider.transform.position.y,
                                                collider.transform.position.z);


       string doingBackground = string.Empty;
       // Four background tables: trip mode or not, and internKM up to 55 or above it.
       if(!thePlayer.GetComponent<PlayerScript>().trip)
       {
         if(internKM <= 55)
         {
          switch(dado)
          {
           
            case 1:
            doingBackground = "doCloud1";
              break;
            case 2:
            doingBackground = "doCloud1B";
              break;
            case 3:
            doingBackground = "doCloud1C";
              break;
            case 4:
            doingBackground = "doCloud2";
              break;
            case 5:
            doingBackground = "doTree2";
              break;
            case 6:
            doingBackground = "doTree2";
              break;


         }
         }
         else
         {
          switch(dado)
          {
            case 1:
            doingBackground = "doTree1";
              break;
            case 2:
            doingBackground = "doTree2";
              break;
            case 3:
            doingBackground = "doForest1";
              break;
            case 4:
            doingBackground = "doForest2";
              break;
            case 5:
            doingBackground = "doTree1";
              break;
            case 6:
            doingBackground = "doCloud1B";
              break;
          }
          }



       }
       else
       {
        if(internKM <= 55)
         {
          switch(dado)
          {
           
            case 1:
            doingBackground = "doForest1";
              break;
            case 2:
            doingBackground = "doForest2";
              break;
            case 3:
            doingBackground = "doTree1";
              break;
            case 4:
            doingBackground = "doForest2";
              break;
            case 5:
            doingBackground = "doForest1";
              break;
            case 6:
            doingBackground = "doForest1";
              break;


         }
         }
         else
         {
           // On screens under 700 pixels tall this table always uses case 1.
           if(lowScreen){dado = 1;}
          switch(dado)
          {
            case 1:
            doingBackground = "doGirlS";
              break;
            case 2:
            doingBackground = "doGirlM";
              break;
            case 3:
            doingBackground = "doGirlL";
              break;
            case 4:
            doingBackground = "doGirlM";
              break;
            case 5:
            doingBackground = "doGirlS";
              break;
            case 6:
            doingBackground = "doGirlL";
              break;
          }
          }



       }


                if(doingBackground == "doDude"){
                    collider.transform.FindChild("Backgrounderer").gameObject.GetComponent<Animator>().SetTrigger("doEmpty");
                collider.gameObject.GetComponent<backScript>().dude = true;
                

                }
                else
                {
                    collider.transform.FindChild("Backgrounderer").gameObject.GetComponent<Animator>().SetTrigger(doingBackground);
                collider.gameObject.GetComponent<backScript>().dude = false;
                

                
                }


                // Example: a 20-unit-wide panel moves 8 × 20 = 160 units right, behind the last
                // panel in the row.
                skyPos.x += colliderWidth * numBGPanels;
               collider.transform.position = skyPos; 
                lastDado = dado;

                
 

}



  if(collider.name == "Road"){
    roadCount ++;
   // Distance goes up on counts 2, 4, 6, 8 and 10, so each ten-hit cycle adds 5 to totalKM.
   if(roadCount == 2 || roadCount == 4|| roadCount == 6|| roadCount == 8)
   { kmCounter();
   }
   if(roadCount == 10)
   {
 kmCounter();
    accelCount ++;
    if(accelCount == 18)
    {


       // Bonus item above the road, 9 units ahead of the player at height 6.
       Instantiate( item.transform , new Vector3(thePlayer.transform.position.x + 9, 6,0) , item.transform.rotation );

    }
    if(accelCount == 20){
        accelCount = 0;

        if(!thePlayer.GetComponent<PlayerScript>().trip)
        {
           // Arms a fixed item for the itemAttack scheduled below, but only outside trip mode.
           cogul = true;

        }
    }

    if(internKM<100){internKM ++;}else {internKM = 0;}

                roadCount = 0;
                // Spawning is delayed 0.5 s after the tenth road hit.
                Invoke("itemAttack",0.5f);
   }
   
   
   
        float colliderWidth = ((BoxCollider2D)collider).size.x;
                // move road panel to the right side
                Vector3 skyPos = collider.transform.position;
                skyPos.x += colliderWidth * numBGPanels;
                collider.transform.position = skyPos; 
     
  }


}


void kmCounter(){
totalKM++;
// Shows the distance with an M suffix, e.g. 42 becomes "42M".
score.guiText.text =string.Empty+totalKM+"M";
}
/// <summary>
/// Rolls 1 to 7: six of the seven cases spawn an enemy, and cases 1, 3, 5 and 7 also try an item
/// once totalKM is over 25.
/// </summary>
void itemAttack(){
            int rango = 8;
            int dado = UnityEngine.Random.Range(1,rango);
            if(cogul)
            {
              // The fixed item from cogul appears 21 units ahead at height 0.6, and no enemy
              // spawns this cycle.
              Instantiate( item.transform , new Vector3(thePlayer.transform.position.x + 21, 0.6f,0) , item.transform.rotation );

                cogul = false;

            }
            else
            {
              switch (dado)
        {
            case 1:
            if (totalKM > 25)
            {itemCloned();}

                enemiescloned();
                break;
            case 2:
            enemiescloned();
                break;
            case 3:
            enemiescloned();
            if (totalKM > 25)
            {itemCloned();}
                break;
            case 4:
            enemiescloned();

                break;
            case 5:
            if (totalKM > 25)
            {itemCloned();}
                break;
            case 6:
            enemiescloned();

                break;
            case 7:
            if (totalKM > 25)
            {itemCloned();}
            enemiescloned();

                break;
        }
            }

     
  
}
/// <summary>
/// Enemies spawn 40 units ahead of the player. In trip mode an EnemyEye is used, and a "flap"
/// status raises it by 3.8 to 5.8 units. Otherwise an EnemyKombi is used.
/// </summary>
void enemiescloned()
{
    enemyOnScreen++;
    if (thePlayer.GetComponent<PlayerScript>().trip)
    {
        if(thePlayer.GetComponent<PlayerScript>().status == "flap")
        {
         float yOff = 0.8f;

         int dad = UnityEngine.Random.Range(3, 6);
         yOff += dad;

         Instantiate(EnemyEye.transform, new Vector3(thePlayer.transform.position.x + 40, EnemyEye.transform.position.y + yOff, EnemyEye.transform.position.z), EnemyEye.transform.rotation);
        }
        else
        {
        Instantiate(EnemyEye.transform, new Vector3(thePlayer.transform.position.x + 40, EnemyEye.transform.position.y, EnemyEye.transform.position.z), EnemyEye.transform.rotation);

        }
       
    }
    else
    {
        Instantiate(EnemyKombi.transform, new Vector3(thePlayer.transform.position.x + 40, EnemyKombi.transform.position.y, EnemyKombi.transform.position.z), EnemyKombi.transform.rotation);

    }



}
void itemCloned()
{
    

           
           // Items spawn only while the player's status is "normal"; otherwise the call does
           // nothing.
           if(thePlayer.GetComponent<PlayerScript>().status != "normal")
           {


                return;


           }

           Instantiate( item.transform , new Vector3(thePlayer.transform.position.x + 5, -6,0) , item.transform.rotation );

}
 private void ReportScore(int score, string leaderboardID)
        {
                // Logs the score and leaderboard, then reports through Unity's Social API.
                Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
                Social.ReportScore(score, leaderboardID, (bool success) =>
                {
                    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                });
        }
}
