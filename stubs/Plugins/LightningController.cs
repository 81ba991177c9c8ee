// Stand-in for the lightning effect's renderer script (Assets.Scripts.Lightning): it draws nothing;
// the traps only switch its enabled flag.
using UnityEngine;

namespace Assets.Scripts.Lightning
{
	public class LightningController : MonoBehaviour { }
}
