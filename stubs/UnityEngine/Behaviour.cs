// The engine stand-in's Behaviour: the enabled switch, sending OnEnable/OnDisable to an awake script.

namespace UnityEngine;

public class Behaviour : Component
{
	bool m_Enabled = true;

	public bool enabled
	{
		get => m_Enabled;
		set
		{
			if (m_Enabled == value) return;
			m_Enabled = value;
			if (this is MonoBehaviour b && b.awoken && go.activeInHierarchy) Engine.Send(b, value ? "OnEnable" : "OnDisable");
		}
	}
}
