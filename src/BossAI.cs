using UnityEngine;
using FG_EnemyAI;
using UnityEngine.SceneManagement;

public class BossAI : MonoBehaviour
{
    [SerializeField] Transform player;
    //if the player is looking at the boss
    public bool hovered;
    public float counter; //how long we have to wait till the boss gets hurt
    private float timer; //how long we have been waiting
    [SerializeField] GameObject bossfightLost;
    public Transform slowGunShootPoint;
    public TunnelMovement _tunnel;
    public Transform[] pointsToMove;
    public float[] hoverTimes;
    public float maxHealth = 2000f;
    private float hoveredTime;
    private bool slowdown1;
    private bool slowdown2;
    private bool slowdown3;
    private bool slowdown4;
    public FG_EnemyAI.EnemyHealthBar _healthBar;
    public float health; //amount of health the boss has
    //player can win with a click of the F key in the last stage of the fight
    public GameObject pressFToKill;
    private bool pressedF;
    public ParticleSystem _explosion;
    public GameObject win;
    public static bool Won;
  

    void Start()
    {
        health = maxHealth; //boss max health super high 
    }

    void Update()
    {
        //saves position and rotation of the crosshair and of the players front
        Ray ray = new Ray(slowGunShootPoint.position, slowGunShootPoint.forward);
        //if the player didn't look at the boss
        if (!hovered)
        {
            //reset timer of the boss lasered thing
            hoveredTime = 0;

            //the player keeps not looking at the boss and time passes by
            timer += Time.deltaTime;

            //and if it passed too much thats it we lost
            if (timer >= counter)
            {
                // Freezing time also stops FixedUpdate, so health stops dropping behind the lose
                // screen.
                Time.timeScale = 0;
                bossfightLost.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
            }
        }

        //if the player looks at the boss (cene 1)
        if (Physics.Raycast(ray, out RaycastHit hitinfo, 80, LayerMask.GetMask("Boss")))
        {
            // Aiming at the boss counts only while the merged beam is on.
            hovered = GunController.MergedBeamActive; //start to count how much damage the boss has gotten
        }
        else hovered = false;

        //if we are in the last stage you can win by pressing F
        if(slowdown4 && Input.GetKeyDown(KeyCode.F))
        {
            //you won
            pressedF = true;
        }
    }

    //runs at the fixed physics timestep, not as often as Update() runs. 
    private void FixedUpdate()
    {
        //if the player looks at boss
        if (hovered)
        {
            //the boss gets hurt
            health -= 1f;
            //dont lose
            timer = 0f;
            // In FixedUpdate, Time.deltaTime gives the fixed step, so hoveredTime grows by real
            // seconds held on target.
            hoveredTime += Time.deltaTime;

            //Scene 1 - 2

            if (health < 1500  && !slowdown1) //  1/4 of the health lost
            {
                // Each stage lowers the tunnel speed (30, 25, 20, 15) and moves the boss;
                // pointsToMove needs at least four entries.
                _tunnel.speed = 30; 
                transform.position = pointsToMove[0].position;
                slowdown1 = true;
            }

            else if(health < 1000 && !slowdown2)
            {
                _tunnel.speed = 25;
                transform.position = pointsToMove[1].position;
                slowdown2 = true;
            }

            else if (health < 800 && !slowdown3)
            {
                _tunnel.speed = 20;
                transform.position = pointsToMove[2].position;
                slowdown3 = true;
            }

            else if (health < 200 && !slowdown4)
            {
                _tunnel.speed = 15;
                transform.position = pointsToMove[3].position;
                slowdown4 = true;
                pressFToKill.SetActive(true);
            }

            // pressedF is set in Update but read only while hovered, so the win waits until the
            // beam is back on the boss.
            if (slowdown4 && pressedF)
            {
                //boss has been defeated
                _tunnel.speed = 0;
                win.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
                Time.timeScale = 0;
                // Disabling this object stops Update and FixedUpdate, so the win runs only once.
                gameObject.SetActive(false);
                pressFToKill.SetActive(false);
            }

            // Clamp to 0 so the health bar never shows a negative value.
            if(health < 0)
            {
                health = 0; //so the negative number does not show up on the screen
            }

        }
    }

    public void Restart()
    {
        // timeScale persists across scene loads, so the lose or win freeze is undone first.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void BackToMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
