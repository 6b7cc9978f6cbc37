/*
 * A component with no behaviour that marks pooled land tiles; Game binds their pool.
 */
using UnityEngine;

public class LandTileController : MonoBehaviour
{
}
