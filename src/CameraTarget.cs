/*
 * Keeps this object facing m_TargetOffset after updates, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraTarget: MonoBehaviour {

    public Transform m_TargetOffset;

    private void LateUpdate(){
       
        transform.LookAt(m_TargetOffset);
    }

}
