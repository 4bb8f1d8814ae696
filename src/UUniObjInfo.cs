/*
 * The description of one object along the route, as UUniObjInfoMgr fills it: its UID, type,
 * position, the parallax that scales its distance from the ship onto the screen, its name and,
 * for a planet or satellite, its prefab.
 */
using UnityEngine;

public class UUniObjInfo
{
    public int nUID;
    public UNIOBJ_TYPE type;
    public UPosition position;
    public double parallax;
    public string strName;
    public GameObject pfPrefab;
}
