/*
 * Moves this GameObject onto a named layer, at Awake or at Start as chosen by initInAwake.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SetGameObjectLayer : MonoBehaviour 
{
    public string targetlayerName ="Ground";
    public bool initInAwake=true;

    public SetGameObjectLayer()
    { }

    public void Awake()
    {
        if (initInAwake)
        {
            SetToTargetLayer();
        }
    }

    public void Start()
    {
        if (!initInAwake)
        {
            SetToTargetLayer();
        }
    }

	[ContextMenu("SetToTargetLayer")]
    public void SetToTargetLayer()
    {
        // LayerMask.NameToLayer returns -1 when no layer has that name.
        gameObject.SetGameObjectLayer(LayerMask.NameToLayer(targetlayerName), true);
    }
}
