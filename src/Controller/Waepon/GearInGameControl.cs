/*
 * Physics pickup for dropped gear. Init picks or receives the gear and its sprite, then drops the
 * item on layer gold1. Landing on a ground-tagged object freezes it as a trigger on layer gold.
 * Des hands the gear to the inventory and returns the object to the item pool.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
public class GearInGameControl : MonoBehaviour {
    GearBase _g;
    public Rigidbody rbody;
    public BoxCollider b;
    public SpriteRenderer spr;

    public void Init(Vector3 trs)
    {
        // The integer Random.Range excludes 4, so weapon, helmet, body and ring are equally likely
        // and one branch always runs; the gear is generated for the current map's mode and index.
        int id = Random.Range(0, 4);
        if (id == 0)
        {
            _g = CreateGearControl.Instance.CreateNewWeapon(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgWeapon[_g.indexImage];
        }else if (id == 1)
        {
            _g = CreateGearControl.Instance.CreateNewHelmet(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgHelmet[_g.indexImage];
        }else if (id == 2)
        {
            _g = CreateGearControl.Instance.CreateNewBody(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgBody[_g.indexImage];
        }else if (id == 3)
        {
            _g = CreateGearControl.Instance.CreateNewRing(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgRing[_g.indexImage];
        }
        transform.position = trs;
        rbody.isKinematic = false;
        b.isTrigger = false;
        gameObject.layer = LayerMask.NameToLayer("gold1");
    }

    public void Init(Vector3 trs,GearBase g)
    {
        _g = g;
        // The sprite comes from ListImgWeapon, picked by the gear's indexImage.
        spr.sprite = CreateGearControl.Instance.ListImgWeapon[_g.indexImage];
        transform.position = trs;
        rbody.isKinematic = false;
        b.isTrigger = false;
        gameObject.layer = LayerMask.NameToLayer("gold1");
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == ("ground"))
        {
            b.isTrigger = true;
            gameObject.layer = LayerMask.NameToLayer("gold");
            rbody.velocity =Vector3.zero;
            rbody.isKinematic = true;
        }
    }

    public void Des()
    {
        // Only an active pickup is collected and despawned.
        if (gameObject.activeInHierarchy)
        {
            GameManager.Instance.gbase.Add(_g);
            AddGearControl.AddGear(_g);
            PoolManager.Pools["item"].Despawn(transform);
        }
    }
}
