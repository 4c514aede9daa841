// Stand-in for Unity Standard Assets' FirstPersonController (not its code): the scripts only look it up.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Empty here; the Standard Assets controller moves, turns and steps the player.
    /// </summary>
    public class FirstPersonController : MonoBehaviour { }
}
