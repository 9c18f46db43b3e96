/*
 * Serializable record of one effect: its prefab, start time in seconds, transform, sorting
 * settings and inspector foldout states.
 */
using UnityEngine;

[System.Serializable]
public class EffectData
{
	public float m_fTimeSec = 0f;
	public GameObject m_goEffect;
	public Vector3 m_goPos = new Vector3(0f, 0f, 0f);
	public Vector3 m_goRotation = new Vector3(0f, 0f, 0f);
	public Vector3 m_goScale = new Vector3(1f, 1f, 1f);
	public int m_SortingLayerID = 0;
	public int m_SortingOrder = 0;

	public bool m_bFoldoutOpen = true;
	public bool m_bSortingFoldout = true;
	public bool m_bTransformFoldout = true;
}
