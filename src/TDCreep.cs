/*
 * Moves one pooled creep along a TDPath: Reset places it at the first node with fresh life and
 * speed, Update turns and moves it toward each node in turn, and Die, also reached through
 * MakeDamage, pays the reward and returns it to its ObjectPool. Hit lowers life and rescales the
 * time bar, and life reaching zero through its setter calls Die. Freeze slows the creep for half a
 * second, while UnfreezeOverTime stops it briefly and then ramps the speed back. Static counters
 * hand out IDs on Reset and count deaths for DataManager.Score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TDCreep : MonoBehaviour {

    public enum Type {
        Dragoon, Enigma, Fire, Ice, Piglit, Samur, Portal
    }

    /// <summary>
    /// Incremented on every Reset, so a pooled creep gets a new ID each time it is reused.
    /// </summary>
    static public int creepCount = 0;
    static public int deadCreepCount = 0;

    public int ID;
    public Type type;
    public DataStorage.MobCreep creep;
    public DataStorage.MobType mobType = DataStorage.MobType.Mob;

    public TDBuildBarTime timeBar;
    public Transform origin;
    public ParticleSystem dieEff;
    public Animator animator;
    public Renderer[] meshs;
    public TDWave wave;
    public Vector3 triggerPoint;
    public ObjectPool poolRef;
    public LevelManager managerRef;
    public GameObject iceCover;

    TDPath _pathToFollow;
    bool _isAlive;
    bool _isVisible = true;
    int indexNode;
    bool canInc;
    float _altitude;
    float triggerPointY;
    bool oneStart;

    public bool isVisible {
        get {
            return _isVisible;
        }
        set {
            _isVisible = value;
            // Toggles the GameObject only when its active state differs.
            if (value != gameObject.activeSelf) {
                gameObject.SetActive(value);
            }
        }
    }

    public TDPath pathToFollow {
        get {
            return _pathToFollow;
        }
        set {
            _pathToFollow = value;
        }
    }

    public bool isAlive {
        get {
            return _isAlive;
        }
        set {
            // Also switches renderers and collider, so a dead creep receives no collider hits or
            // clicks.
            _isAlive = value;
            EnableMeshes(value);
            collider.enabled = value;
        }
    }

    public float life {
        get {
            return creep.life.current;
        }
        set {
            creep.life.current = value;
                
            // Only an exact zero on a living creep triggers Die; Hit sets exactly 0 when damage
            // reaches life. While isAlive is false, as during Reset, the value is just stored.
            if (value == 0 && isAlive) {
                Die();
            }
        }
    }

    public float altitude {
        get {
            return _altitude;
        }
        set {
            _altitude = value;
        }
    }

    public void Hit(int _damage) {

        float lifePercent = 0;

        // Example: startLife 100, life 100, damage 30 leaves 70 and a bar value of 70*MAX/100;
        // damage of 100 or more sets life to 0 and the creep dies.
        if (_damage >= life) {
            lifePercent = 0;
            life = 0;
        } else {            
            life -= _damage;
            lifePercent = (life * timeBar.MAX) / startLife;
        }
        timeBar.RescaleBar(.2f, lifePercent);
    }

    private bool canUnfreeze;
    private float attackedTime;
    private Color startColor;
    private Color freezeColor;

    public void UnfreezeOverTime() {
        // DelayFreeze stops the creep after 0.1 s, then Update ramps the speed back up.
        if (isAlive)
            StartCoroutine("DelayFreeze");
    }
    
    public void Freeze() {
        // Ice and Samur creeps are immune.
        if (type == TDCreep.Type.Ice || type == TDCreep.Type.Samur) {
            return;
        }
        // Update checks this flag and time: half a second later Unfreeze restores speed, and a new
        // Freeze restarts the half second.
        _isAttacked = true;

        attackedTime = Time.time;
      
        creep.speed = 0.5f;
    }

    /// <summary>
    /// isAlive is turned on last, so meshes and collider return only after life, position, scale
    /// and damage are set.
    /// </summary>
    public virtual void Reset() {
        iceCover.SetActive(false);

        ID = creepCount++;
        isVisible = true;
        timeBar.Reset();
        
        if (type == Type.Ice) {
            startColor = iceColors[Random.Range(0, iceColors.Length)];
        } else {
            startColor = Color.white;
        }

        freezeColor = Color.blue;

        // Samur creeps get twenty times the base life; startLife is taken afterwards so Hit's bar
        // uses the full amount.
        life = DataStorage.Instance.LifeCreep;       

        if (type == Type.Samur) {
            life *= 20;
        }

        startLife = life;

        Unfreeze();

        // Needs pathToFollow with at least one node; indexNode 1 makes the second node the first
        // target.
        transform.position =  _pathToFollow.nodes[0].transform.position;
        transform.rotation =  _pathToFollow.nodes[0].transform.rotation;

        indexNode = 1;
        transform.localScale = Vector3.one;

        creep.baseDamage = 1;
        isMoving = true;

        if (mobType == DataStorage.MobType.Boss) {
            SetBossCreep();
        }

        isAlive = true;
    }

    public void MakeDamage() {
        // Subtracts baseDamage from the town, clamps at zero, then dies like a killed creep, which
        // also pays the reward.
        DataStorage.Instance.CurrentLevel.townLife.current -= creep.baseDamage;

        if (DataStorage.Instance.CurrentLevel.townLife.current <= 0) {
            DataStorage.Instance.CurrentLevel.townLife.current = 0;
        }                    

        Die();
    }

    bool isMoving;

    public void Stop() {
        isMoving = false;
    }

    public void SetMeshesTexture(Texture2D _texture) {
        foreach (Renderer m in meshs) {
            m.sharedMaterial.mainTexture = _texture;
        }
    }

    /// <summary>
    /// Doubles scale, current life and startLife, sets contact damage to 25 for Samur and 5
    /// otherwise, and shifts the start up by 3 and back by 1; it runs after Reset sets startLife,
    /// which would otherwise overwrite the doubling.
    /// </summary>
    void SetBossCreep() {

        int _sizeBoss = 2;
        
        transform.localScale = Vector3.one * _sizeBoss;

        creep.life.current *= _sizeBoss;

        startLife*= _sizeBoss;

        if (type == Type.Samur) {
            creep.baseDamage = 25;
        } else {
            creep.baseDamage = 5;
        }

        transform.position = _pathToFollow.nodes[0].transform.position + new Vector3(0,3,-1);
    }

    float startSpeed = -1;

    protected virtual void Update() {

        // Once indexNode reaches the node count, the creep stops at the last node.
        if (!isAlive || indexNode == _pathToFollow.nodes.Length || !isMoving)
            return;

        Transform target = _pathToFollow.nodes[indexNode].transform;

        float dist = 0;

        // Thaw ramp after UnfreezeOverTime: each frame adds startSpeed/200, so from 0 a normal
        // creep needs about 200 frames to reach speed 1.
        if (canUnfreeze) {
            if (creep.speed < startSpeed) {
                creep.speed += startSpeed / 200f;
            } else {
                canUnfreeze = false;
            }
        }

        if (_isAttacked) {
                                            
            // Unfreeze restores startSpeed and clears both flags, which also ends a ramp in
            // progress.
            if (attackedTime + 0.5f < Time.time) {
                Unfreeze();
            }
        }  else {
            iceCover.renderer.enabled = false;
        }

        triggerPointY = transform.GetComponent<BoxCollider>().size.y/2f;

        triggerPoint = transform.localPosition + new Vector3(0,triggerPointY,0);

        // Turning and forward step both scale with creep.speed, so a stopped creep neither turns
        // nor moves.
        transform.rotation = LookAtNode(target, Time.deltaTime * creep.speed);            
        transform.Translate(Vector3.forward * Time.deltaTime * creep.speed);

        transform.position = Vector3.Slerp(transform.position, new Vector3(transform.position.x, _altitude, transform.position.z), .2f);

        // Squared distance: 0.5 means within about 0.71 units of the node raised by _altitude.
        dist = (target.position + new Vector3(0, _altitude,0) - transform.position).sqrMagnitude;

        if (dist < 0.5f) { 
            indexNode++;
        }
		
	}    

    Quaternion LookAtNode(Transform _target, float _time) {
        Vector3 relativePos = _target.transform.position - transform.position;

        Quaternion thisRotation = transform.rotation;
        Quaternion targetRotation = Quaternion.LookRotation(relativePos, Vector3.up);
        // Keeping only y and w drops the tilt, leaving a turn about the vertical axis.
        targetRotation = new Quaternion(0, targetRotation.y, 0, targetRotation.w);//un peu bizarre

        return Quaternion.Slerp(thisRotation, targetRotation, _time * 2 );
    }

    public bool isAttacked{
        get{ 
            return _isAttacked;   
        }

        set {
            _isAttacked = value;
        }
    }

    private bool _isAttacked = true;
    public int indexCreepInWave;

    protected float startLife = -1;

    public virtual void Die() {

        isAlive = false;
        // Read by DataManager.Score.
        deadCreepCount++; 
        ParticleSystem _eff = Instantiate(dieEff, transform.position+new Vector3(0, 0.2f, 0f),transform.rotation) as ParticleSystem;

        // The sound name comes from the type, e.g. Type.Fire plays "fire_die".
        SoundStorage.Instance.PlayMobile(type.ToString().ToLower() + "_die", _eff.gameObject, SoundStorage.SoundType.Effect);

        _eff.transform.parent = managerRef.poolEffRef.transform;

        // At wave 10 a normal creep pays 1 + 0.5 = 1.5 and a boss 5 + 0.5 = 5.5.
        float _wavePrime = TDWave.waveCount;

        if (mobType == DataStorage.MobType.Boss) {
            DataStorage.Instance.AddToResource(5 + (_wavePrime*.05f));
        } else {
            DataStorage.Instance.AddToResource(1 + (_wavePrime*.05f));
        }

        // Returned to the pool, then deactivated through isVisible.
        poolRef.Add(transform);

        isVisible = false;
    }

    /// <summary>
    /// Reset picks an Ice creep's start color from this array, so it must hold at least one color
    /// for Ice creeps.
    /// </summary>
    protected Color[] iceColors;

    IEnumerator DelayFreeze() {
        yield return new WaitForSeconds(0.1f);
        creep.speed = 0.0f;
        canUnfreeze = true;
     
    }

    void Unfreeze() {
        _isAttacked = false;
        canUnfreeze = false;

        // Samur creeps move at a quarter of the speed; startSpeed is the ceiling the thaw ramp
        // climbs back to.
        startSpeed = 1;
        creep.speed = 1;

        if (type == Type.Samur) {
            startSpeed = 0.25f;
            creep.speed = 0.25f;
        }        
    }

    void OnDrawGizmos() {
        // Same trigger point as in Update, drawn so it shows in the editor.
        triggerPointY = transform.GetComponent<BoxCollider>().size.y / 2f;

        triggerPoint = transform.localPosition + new Vector3(0, triggerPointY, 0);

        Gizmos.DrawSphere(triggerPoint, 0.05f); 
    }

    void EnableMeshes(bool _state) {
        foreach (Renderer m in meshs) {
            m.enabled = _state;
        }
    }
    void OnMouseDown() {
        Debug.Log("wave: " + wave.index +" - type: " + type + " - life: " + life);
    }
}
