/*
 * Drives level flow and on-screen prompts from the trigger volumes the player's collider enters
 * and leaves, matching each volume by its exact GameObject name. Entering the cave or bridge
 * triggers swaps the active map, starts a cinematic and a music clip, and moves the player to a
 * spawn point. Entering the finish trigger steps back one map per visit until the first map, where
 * the finish cinematic plays. The three prompt texts are shown on enter and hidden again on exit.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour
{
    public Animator creatureAnimator;
    public Animator creatureMotionAnimator;
    public GameObject playerSpawnPoint;
    public GameObject Level1CaveTrigger;
    public GameObject bridgeTrigger;
    public GameObject map1;
    public GameObject map2;
    public GameObject map3;
    public GameObject fallRespawnPoint;
    public GameObject pressJumpText;
    public GameObject pressShiftText;
    public GameObject finishPlayerSpawnPos;
    public GameObject clickToattackText;
    public GameObject introCinematic;
    public GameObject bridgeTriggerCinematic;
    public GameObject bridgeAcrossCinematic;
    public GameObject bridgeAcrossTrigger;
    public GameObject finishCinematic;
    public AudioSource audioSrc;
    public AudioClip sahne1bgmusic;
    public AudioClip sahne2bgmusic;
    public AudioClip sahne3bgmusic;
    private void Start()
    {   
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each name is tested in its own if, so every branch's name is compared on each call.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        if (other.name == "CreatureTrigger")
        {
            // The creature's Animator component is switched on here, while the walk itself is
            // driven through the Walk parameter on the separate motion animator.
            creatureAnimator.enabled = true;
            creatureMotionAnimator.SetBool("Walk", true);
        }
        if (other.name == "Level1CaveTrigger")
        {
            introCinematic.SetActive(true);
            Debug.Log("Level1CaveCinematic");
            // Deactivating the trigger object stops it firing again, so the cinematic and music
            // start only once.
            Level1CaveTrigger.SetActive(false);
            map1.SetActive(false);
            map2.SetActive(true);
            // PlayOneShot plays the clip alongside anything audioSrc is already playing rather
            // than replacing it.
            audioSrc.PlayOneShot(sahne2bgmusic);
            transform.position = playerSpawnPoint.transform.position;
        }
        if (other.name == "BridgeCinematicTrigger")
        {
            Debug.Log("BridgeCinematic");
            bridgeTrigger.SetActive(false);
            bridgeTriggerCinematic.SetActive(true);
            map1.SetActive(false);
            map3.SetActive(true);
            audioSrc.PlayOneShot(sahne3bgmusic);
            // Find returns null once no skeleton clone is active.
            GameObject.Find("skeleton(Clone)")?.SetActive(false);
            transform.position = playerSpawnPoint.transform.position;
            
        }
        if (other.name == "FallTrigger") { 
            transform.position=fallRespawnPoint.transform.position;
            // Rotation is copied too, so the player faces the respawn point's direction.
            transform.rotation = fallRespawnPoint.transform.rotation;
        
        }
        if (other.name == "BridgeAcrossTrigger")
        {
            bridgeAcrossCinematic.SetActive(true);
            bridgeAcrossTrigger.SetActive(false);

        }
        if(other.name == "PressJumpTrigger")
        {
            pressJumpText.SetActive(true);
        }
        if (other.name == "PressShiftSprintTrigger")
        {
            pressShiftText.SetActive(true);
        }
        if (other.name == "ClickToAttackTrigger")
        {
            clickToattackText.SetActive(true);
        }
        if (other.name == "FinishTrigger") {
            // The order map3, map2, map1 decides which case applies, e.g. entering with map3
            // active goes to map2, the next entry goes to map1, and the entry after that plays the
            // finish cinematic.
            if (map3.activeSelf) {
                map3.SetActive(false);
                map2.SetActive(true);
                transform.position = finishPlayerSpawnPos.transform.position;
            }
            else if (map2.activeSelf)
            {
                map2.SetActive(false);
                map1.SetActive(true);
                transform.position = finishPlayerSpawnPos.transform.position;
            }
            else if (map1.activeSelf)
            {
                finishCinematic.SetActive(true);
            }

        
        }
    
    }
    /// <summary>
    /// Only the prompt texts are handled on exit, so each stays visible just while the player is
    /// inside its volume.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.name == "PressJumpTrigger")
        {
            pressJumpText.SetActive(false);
        }
        if (other.name == "PressShiftSprintTrigger")
        {
            pressShiftText.SetActive(false);
        }
        if (other.name == "ClickToAttackTrigger")
        {
            clickToattackText.SetActive(false);
        }
    }
}
