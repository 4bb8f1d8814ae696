/*
 * Component that tags a money object with an id, set through SetUID and read through nUID, so a
 * collision handler can tell which pickup was hit.
 */
using UnityEngine;

public class UMoneyCOM : MonoBehaviour
{
    //////////////////////////////////////
    // Member variables
    //////////////////////////////////////

    int m_nUID = 0;

    //////////////////////////////////////
    // Public Methods
    //////////////////////////////////////

    public int nUID
    {
        get
        {
            return m_nUID;
        }
    }
    public void SetUID(int nUID)
    {
        m_nUID = nUID;
    }
    private void Start()
    {
    }
    private void Update()
    { 
    }
}
