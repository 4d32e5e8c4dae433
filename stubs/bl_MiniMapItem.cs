// Stand-in for the UGUI MiniMap asset's map item: the scripts only switch it on.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
}
