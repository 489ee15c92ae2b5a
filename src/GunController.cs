/*
 * Runs one beam gun in Slowdown, Speedup or Merged mode. Each frame it fills the charge bar from
 * the shared BeamPower, lets input change the power and toggles the beam on this mode's input.
 * While the beam is out, it casts rays that change the speed of whatever they hit. Static flags
 * let the slow and speed guns see each other's state. chargeBar must hold an image before the
 * first Update; it is set here in the BossFight scene or by GunPickup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GunController : MonoBehaviour
{
    public GunMode gunMode;

    /// <summary>
    /// Shared by all guns. ChangePower clamps it to 0..255 and every use divides it by 255, so 255
    /// gives 1 and 51 gives 0.2.
    /// </summary>
    public static int BeamPower = 255;
    public Transform shootPoint;
    public InputHandler input;

    [Header("Beam")]
    public GameObject beam;
    
    bool beamActive;
    public MeshRenderer beamRenderer;
    public float beamRange;
   

    /// <summary>
    /// Static flags shared by every gun. Extending a beam sets its flag, and ShrinkBeam clears the
    /// flag for that gun's mode.
    /// </summary>
    public static bool SpeedBeamActive;
    public static bool SlowBeamActive;

    public GunController _slowBeam; //slow moves, speedup for speed
    public GunController _fastBeam; //slow moves, speedup for speed

    public LayerMask beamLayerMask;

    public AudioSource source;
    public AudioClip beamSound;

    public static Image chargeBar;
    public static bool MergedBeamActive;

    private float oldObjectSpeed;

    void Start()
    {
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.Locked;
        ShrinkBeam();
        if (SceneManager.GetActiveScene().name == "BossFight")
            chargeBar = GameObject.Find("ChargeBar").transform.Find("ChargeBar").GetComponent<Image>();

    }


    void Update()
    {
        chargeBar.fillAmount = BeamPower / 255.0f;

        // Keeps the beam's own colour and sets only its alpha, so full power is opaque and zero
        // power is invisible.
        beamRenderer.material.color = new Color(beamRenderer.material.color.r, beamRenderer.material.color.g, beamRenderer.material.color.b, BeamPower / 255.0f);

        ChangePower();
        if (beamActive)
            BeamDetect();

        if(gunMode == GunMode.Slowdown)
        {
            if (input.GetSlowGunInput() && !beamActive)
            {
                // Only one of the slow and speed beams is out at a time: the other gun's beam is
                // shrunk first.
                if(SpeedBeamActive)
                    _fastBeam.ShrinkBeam();

                ExtendBeam();
                beamActive = true;
                SlowBeamActive = true;
            }
            else if (input.GetSlowGunInput() && beamActive)
            {
                ShrinkBeam();
                beamActive = false;
            }
        }

        else if (gunMode == GunMode.Speedup)
        {
            if(input.GetSpeedGunInput() && !beamActive)
            {
                if(SlowBeamActive)
                    _slowBeam.ShrinkBeam();

                ExtendBeam();
                beamActive = true;
                SpeedBeamActive = true;
            }
            else if(input.GetSpeedGunInput() && beamActive)
            {
                ShrinkBeam();
            }
        }

        else if (gunMode == GunMode.Merged)
        {
            // Merged mode sets MergedBeamActive, but BeamDetect changes no speed in this mode;
            // only the boss hover check applies.
            if(input.GetSlowGunInput() && !beamActive) //you can pass either gun's input in here line doens't matter it just will be this
            {
                ExtendBeam();
                MergedBeamActive = true;
                beamActive = true;
            }
            else if(input.GetSlowGunInput() && beamActive)
            {
                ShrinkBeam();
            }
        }
    }

    void ExtendBeam()
    {
        source.PlayOneShot(beamSound);
        beam.SetActive(true);
    }

    private void BeamDetect()
    {
        Ray ray = new Ray(shootPoint.position, shootPoint.forward);

        if (Physics.Raycast(ray, out RaycastHit hit, beamRange, beamLayerMask))
        {
            if (gunMode == GunMode.Slowdown)
                SlowdownObject(hit);
            
            else if (gunMode == GunMode.Speedup)
                SpeedupObject(hit);
        }

        // A second ray, against the Boss layer only, marks the boss as hovered in every mode.
        if (Physics.Raycast(ray, out RaycastHit bossHit, beamRange, LayerMask.GetMask("Boss")))
        {
            BossAI ai = bossHit.collider.GetComponent<BossAI>();
            ai.hovered = true;
            print("boss hovered");
        }
    }

    void SlowdownObject(RaycastHit hit)
    {
        // Both modes pass the same 0..1 factor; for example, BeamPower 204 gives 0.8. Slowdown and
        // Speedup differ only in how ChangePower moves the power.
        float slowFactor = BeamPower / 255f;
        print(slowFactor);
        hit.collider.GetComponent<ISpeedChangeable>().ChangeSpeed(slowFactor);
    }

    void SpeedupObject(RaycastHit hit)
    {
        float speedUpFactor = BeamPower / 255f;
        print(speedUpFactor);
        hit.collider.GetComponent<ISpeedChangeable>().ChangeSpeed(speedUpFactor);
    }

    /// <summary>
    /// Clears the flag for this gun's mode and hides the beam; the other gun calls this to take its
    /// beam back.
    /// </summary>
    public void ShrinkBeam()
    {
        if (gunMode == GunMode.Slowdown)
            SlowBeamActive = false;
        else if (gunMode == GunMode.Speedup)
            SpeedBeamActive = false;
        else
            MergedBeamActive = false;

        beamActive = false;
        beam.SetActive(false);
    }

    void ChangePower()
    {
        // Slow and speed guns step the power by 3 per frame of scrolling. Only the active speed
        // beam raises it and only the active slow beam lowers it; for example, 255 scrolled down
        // for one frame gives 252.
        if(gunMode == GunMode.Slowdown || gunMode == GunMode.Speedup)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0f && !SlowBeamActive && SpeedBeamActive && beamActive)
            {
                BeamPower += 3;
                BeamPower = Mathf.Clamp(BeamPower, 0, 255);
                print(BeamPower);
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0f && SlowBeamActive && !SpeedBeamActive && beamActive)
            {
                BeamPower -= 3;
                BeamPower = Mathf.Clamp(BeamPower, 0, 255);
                print(BeamPower);
            }
        }
        else
        {
            // Merged mode steps the power by 2 per frame while E or Q is held or the wheel turns,
            // with or without a beam out.
            if (Input.GetKey(KeyCode.E) || Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                BeamPower += 2;
                BeamPower = Mathf.Clamp(BeamPower, 0, 255);
                print(BeamPower);
            }
            else if (Input.GetKey(KeyCode.Q) || Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                BeamPower -= 2;
                BeamPower = Mathf.Clamp(BeamPower, 0, 255);
                print(BeamPower);
            }
        }
        
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(shootPoint.position, 0.1f);
        Gizmos.color = Color.blue;
        Gizmos.DrawRay(shootPoint.position, shootPoint.forward * beamRange);
    }
}
