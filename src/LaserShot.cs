/*
 * A laser bolt that flies straight along its local negative X axis at 5 units per second. It is
 * removed after 2 seconds, on hitting a sheep, or on reaching a fence. Create spawns it at height
 * 0.2 and derives its grid direction from the yaw. ContactFence uses that direction to look up
 * fences and to measure how close the bolt is to the edge of its cell.
 */
using UnityEngine;

public class LaserShot : MonoBehaviour
{
    private const float TIME = 2;
    private const float SPEED = 5;
    private float time;

    public MoveTo moveTo;

    private Transform _transform;
    private Character move;
    private int killX;
    private int killZ;
    private bool kill;
    private bool deleted;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
    }

    void Update()
    {
        MoveGo();
    }

    private void MoveGo()
    {        
        _transform.position -= _transform.right * SPEED * Time.deltaTime;
        
        Contact();
        ContactFence();

        time = time + Time.deltaTime;
        if (time > TIME) {
            Delete();
        }
    }

    private void Contact()
    {
        move = MyCollision.Scan(_transform.position, 0.5f);
        if (move != null) {
            if (move.gameObject.tag == "Sheep") {
                Vector3 pos = move.RetVector3;
                // The bolt is spent only when RemoveCharacter reports success; otherwise it keeps
                // flying.
                if (move.RemoveCharacter())
                {
                    LightFlashFX.Create(new Vector3(pos.x, 0.3f, pos.z), new Color(0, 0, 1), 15);
                    Instantiate(ControllerObjectLoad.thisLink.FXParticleSheepDead, pos, new Quaternion(0, 0, 0, 0));
                    Sound.Play(ControllerAudio.thisLink.clipsSheepCry);
                    Delete();
                }
            }
        }
    }

    private void ContactFence()
    {
        int x, z;
        x = Mathf.RoundToInt(_transform.position.x);
        z = Mathf.RoundToInt(_transform.position.z);
        if (MapFence.FenceIs(x, z, moveTo)) {
            if (!kill) {
                kill = true;
                killX = x;
                killZ = z;
            }
            float l = 0;
            if (moveTo == MoveTo.up) {
                // l is the distance left to the cell edge the bolt is heading for. A bolt moving
                // up at z 2.65 rounds to cell 3 and gives l = 0.15, which is below 0.2, so the
                // bolt is removed.
                l = (_transform.position.z + 0.5f) - z;
            }
            if (moveTo == MoveTo.down) {
                l = z - (_transform.position.z - 0.5f);
            }
            if (moveTo == MoveTo.right) {
                l = (_transform.position.x + 0.5f) - x;
            }
            if (moveTo == MoveTo.left) {
                l = x - (_transform.position.x - 0.5f);
            }

            if (l < 0.2f) {
                Delete();
            }
            if (kill) {
                // Deletes once the bolt has left the cell where it first met a fence.
                if (killX != x || killZ != z) {
                    Delete();
                }
            }
        }
    }

    private void Delete()
    {
        // Contact, ContactFence and the timer can all call Delete in one frame, while Destroy
        // takes effect later. The flag keeps it to one explosion.
        if (deleted) return;
        deleted = true;
        Instantiate(ControllerObjectLoad.LaserExplore, _transform.position, new Quaternion(0, 0, 0 ,0));
        Destroy(gameObject);
    }

    public static void Create(Vector3 position, Quaternion angle)
    {
        Sound.Play(ControllerAudio.thisLink.clipLaserFire);
        GameObject go = (GameObject)Instantiate(ControllerObjectLoad.Laser);
        LaserShot las = go.AddComponent<LaserShot>();
        go.transform.position = new Vector3(position.x, 0.2f, position.z);
        go.transform.rotation = angle;
        // Only yaws that round to exactly 0, 90, 180 or 270 set a direction. Negative X at yaw 0
        // is travel toward lower X, which is named right, matching the grid steps in MapFence.
        int y = Mathf.RoundToInt(go.transform.eulerAngles.y);
        if (y == 0) las.moveTo = MoveTo.right;
        if (y == 90) las.moveTo = MoveTo.down;
        if (y == 180) las.moveTo = MoveTo.left;
        if (y == 270) las.moveTo = MoveTo.up;
    }
}
