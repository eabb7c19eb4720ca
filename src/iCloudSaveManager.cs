/*
 * Declares an empty MonoBehaviour that has no fields and no behavior.
 */
using SimpleJSON;
using UnityEngine;

public class iCloudSaveManager : MonoBehaviour
{
}
