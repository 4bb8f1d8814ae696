/*
 * Keeps a single instance alive across scene loads. The first Awake stores itself and calls
 * DontDestroyOnLoad, and any later copy destroys its own object.
 */
using UnityEngine;

public class USoundMultipleScene : MonoBehaviour
{
    #region [ Instance ]
    static USoundMultipleScene m_inst = null;
    #endregion

    #region [ Unity methods ]
    private void Awake()
    {
        if (null == m_inst)
        {
            m_inst = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
    private void Start()
    {

    }
    private void Update()
    {
    }
    #endregion
}
