/*
 * Tracks which power-up pickups the player has collected and shows the matching indicators.
 * OnTriggerEnter2D sets one flag per pickup tag and hides the pickup. Update, which stops once
 * playerController.playDie is true, mirrors the fire and shuriken flags onto check-box objects
 * found by tag. For a character marked isPlayer3, it also mirrors the lighting flag onto the first
 * particle object. Awake publishes the instance through the static Static field.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public static SkinManager Static;
    public GameObject[] ParticlePlayer3;
    public bool isPlayer0;
    public bool isPlayer1;
    public bool isPlayer2;
    public bool isPlayer3;
    private PlayerController playerController;
    public ParticleSystem test;
    public bool isFireIndicator;
    public bool isIceIndicator;
    public bool isTimeSlowIndicator;
    public bool isShurikenIndicator;
    public bool isLightingIndicator;
    public bool isShadownIndicator;
    GameObject checkBoxFire;
    GameObject checkBoxShuriken;
    void Awake()
    {
        // If several instances exist, the last one to wake is the one left in Static.
        Static = this;
    }
    private void Start()
    {
        // FindGameObjectWithTag returns only active objects, so both check boxes must be active
        // when Start runs; they are hidden right after.
        checkBoxFire = GameObject.FindGameObjectWithTag("ChecBoxFire");
        checkBoxShuriken = GameObject.FindGameObjectWithTag("CheckBoxShuriken");
        // The PlayerController must be on the same object, because Update reads its playDie flag.
        playerController = GetComponent<PlayerController>();
        checkBoxFire.SetActive(false);
        checkBoxShuriken.SetActive(false);
        isFireIndicator = false;
        isIceIndicator = false;
        // Particles are switched off only for isPlayer3; ParticlePlayer3[0] is the one Lighting
        // toggles.
        if (isPlayer3)
        {
            for (int i = 0; i < ParticlePlayer3.Length; i++)
            {
                ParticlePlayer3[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Each tag sets its flag and deactivates the pickup. This class sets the flags only to true,
    /// apart from the fire and ice reset in Start, so an indicator stays on once it is collected.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Lighting"))
        {
            isLightingIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Shuriken"))
        {
            isShurikenIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Ice"))
        {
            isIceIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("TimeSlow"))
        {
            isTimeSlowIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Fire"))
        {
            isFireIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Shadown"))
        {
            isShadownIndicator = true;
            other.gameObject.SetActive(false);
        }


    }
    private void Update()
    {
        // Once the player is dying, the indicators freeze in their last state.
        if (playerController.playDie)
        {
            return;
        }
        Lighting();
        Shuriken();
        TimeSlow();
        Fire();
    }
    public void Lighting()
    {
        // Other characters skip lighting, so their ParticlePlayer3 array may be empty.
        if (isPlayer3 == false)
        {
            return;
        }
        if (isLightingIndicator)
        {
            ParticlePlayer3[0].SetActive(true);

        }
        else { ParticlePlayer3[0].SetActive(false); }
    }
    public void Shuriken()
    {
        if (isShurikenIndicator)
        {
            checkBoxShuriken.SetActive(true);
        }
        else { checkBoxShuriken.SetActive(false); }
    }
    public void TimeSlow()
    {
    }
    public void Fire()
    {
        if (isFireIndicator)
        {
            checkBoxFire.SetActive(true);
        }
        else { checkBoxFire.SetActive(false); }
    }
}
