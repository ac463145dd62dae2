/*
 * Base of the behaviours that wait on the network while they show a loading view (GameLoading,
 * which fetches the asset-bundle manifest and the ads before the title goes on).
 */
using UnityEngine;

public class NetworkExtensions : MonoBehaviour
{
}
