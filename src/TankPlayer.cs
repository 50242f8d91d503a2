/*
 * Per-tank controller. Each frame it raycasts from the tower's shoot point and sets or clears the
 * rocket weapon's Fire_ON animator flag, depending on whether a tank is in line. HIT applies
 * damage and moves the matching HP bar in VictoryCounter; on death the tank is swapped for a parts
 * prefab and the death is reported to VictoryCounter. BlastWave pushes the other tank through its
 * TankPhisController.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankPlayer : MonoBehaviour
{
    public int player_ID;
    private Vector3 vector;
    private GameObject player_1, player_2;
    private TankPhisController _PhisController_1,_PhisController_2;
    public int weaponType;
    public GameObject[] weapons_AR;
    private RocketsWeapon _RocketsWeapon;
    public GameObject tankParts_PREFAB;
    public GameObject frame_mesh;
    public GameObject towersPrefab;
    public GameObject smoke_LOW_HP;
    public int HP = 100;
    public float blastWaveForce = 50;
    private Transform shoot_ray_point;
    RaycastHit hit;
    public LayerMask layerMask;
    [HideInInspector]
    public int rocketsAmmo_count = 30;
    private Collider col;
    private Rigidbody rb;
    [HideInInspector]
    public bool melee_attack_ON;
    private VictoryCounter _VictoryCounter;
	void Start ()
	{
        shoot_ray_point = transform.Find("TowersPrefab/shoot_ray_point");
        _RocketsWeapon = weapons_AR[0].GetComponent<RocketsWeapon>();
        // Both tanks are looked up by tag, so both must exist when Start runs.
        player_2 = GameObject.FindWithTag("Player_2");
        _PhisController_2 = player_2.GetComponent<TankPhisController>();
        player_1 = GameObject.FindWithTag("Player_1");
        _PhisController_1 = player_1.GetComponent<TankPhisController>();
        col = GetComponent<Collider>();
        rb = GetComponent<Rigidbody>();
        _VictoryCounter = GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>();
    }
	void Update ()
	{
        Vector3 forward = shoot_ray_point.TransformDirection(Vector3.forward);
        // The ray reaches 500 units and only hits layers in layerMask.
        if (Physics.Raycast(shoot_ray_point.position, forward, out hit, 500, layerMask))
        {
            if (hit.collider.tag == "Player_1" || hit.collider.tag == "Player_2")
            {
                Shoot_ON();
            } else
            {
                Shoot_OFF();
            }
        } else
        {
            Shoot_OFF();
        }
    }

    void Shoot_ON ()
    {
        // Integer Random.Range(0, 2) gives a delay of 0 or 1 second before Fire_ON is set.
        Invoke("Shoot_Delay", Random.Range(0, 2));
    }
    void Shoot_Delay()
    {
        if (weaponType == 0) //ракетчик
        {
            _RocketsWeapon._animator.SetBool("Fire_ON", true);
        }
    }

    public void Shoot_OFF()
    {
        if (weaponType == 0) //ракетчик
        {
            _RocketsWeapon._animator.SetBool("Fire_ON", false);
        }
    }
    public void BlastWave()
    {
        if (player_ID == 1)
        {
            // The push is the offset to the opponent times blastWaveForce, so it grows with
            // distance.
            vector = player_2.transform.position - this.transform.position;
            _PhisController_2.otherDirection = vector * blastWaveForce;
        }
        else
        {
            vector = player_1.transform.position - this.transform.position;
            _PhisController_1.otherDirection = vector * blastWaveForce;
        }
    }
    public void HIT(int damage)
    {
        HP -= damage;
        if (player_ID == 1)
        {
            RectTransform HP_Slider_RectTrans = _VictoryCounter.HP_P1_red_image.rectTransform;
            // The bar moves 2 units per damage point: 30 damage shifts player 1's bar 60 units
            // left, or player 2's bar 60 units right.
            HP_Slider_RectTrans.localPosition = HP_Slider_RectTrans.localPosition + -Vector3.right * damage * 2;
        }
        else if (player_ID == 2)
        {
            RectTransform HP_Slider_RectTrans = _VictoryCounter.HP_P2_blue_image.rectTransform;
            HP_Slider_RectTrans.localPosition = HP_Slider_RectTrans.localPosition + Vector3.right * damage * 2;
        }
        // Smoke appears at 30 HP or less. Both checks run on every hit, so a killing hit first
        // turns smoke on, and Death then turns it off.
        if (HP <= 30)
        {
            smoke_LOW_HP.SetActive(true);
        }
        if (HP <= 0)
        {
            Death();
        }
    }
    void Death()
    {
        rb.isKinematic = true;
        col.enabled = false;
        frame_mesh.SetActive(false);
        smoke_LOW_HP.SetActive(false);
        towersPrefab.SetActive(false);
        Instantiate(tankParts_PREFAB, this.transform.position, this.transform.rotation);
        _VictoryCounter.PlayerDead(player_ID);
        // Only this component is destroyed; the GameObject with its Rigidbody and other components
        // stays in the scene.
        Destroy(this);

    }
}
