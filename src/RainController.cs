/*
 * A component with no behaviour; Game binds it, and callers read rain from its active state.
 */
using UnityEngine;

public class RainController : MonoBehaviour
{
}
