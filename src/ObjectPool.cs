/*
 * Keeps pooled objects as children of this transform, so Length is the child count. Add parents an
 * object here and sets its active state. New detaches and returns the first child, so callers
 * check Length first. The sound variants return children in place, reusing one whose AudioSource
 * is idle or else creating a child; each child then needs an AudioSource.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {
    public int Length {
        get {
            return transform.childCount;
        }
    }
    public void Add(Transform _obj) {
        _obj.parent = transform;
        _obj.gameObject.SetActive(false);
    }
    public void Add(Transform _obj, bool _active) {
        _obj.parent = transform;
        if (_obj.gameObject.activeSelf != _active) {
            _obj.gameObject.SetActive(_active);
        }
    }

    public Transform New() {
        Transform _ret = transform.GetChild(0);
        _ret.parent = null;

        return _ret;
    }

    public GameObject NewSoundGO() {
        if (this.Length > 0) {
            return transform.GetChild(0).gameObject;
        }

        GameObject _obj = new GameObject();
        _obj.transform.parent = transform;

        return _obj;
    }

    public GameObject NewSoundGO(Vector3 _pos) {
        if (this.Length > 0) {
            foreach (Transform t in transform) {
                if (t.audio.isPlaying == false) {
                    t.position = _pos;
                    return t.gameObject;
                }
            }         
        }

        GameObject _obj = new GameObject();

        _obj.name = "soundEff";

        _obj.transform.parent = transform;
        _obj.transform.position = _pos;

        return _obj;
    }
}
