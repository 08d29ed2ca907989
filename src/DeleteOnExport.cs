/*
 * Carries only a flag, shown under an inspector warning header, that an export step reads.
 */
using UnityEngine;

public class DeleteOnExport : MonoBehaviour
{
    [Header("Warning: This node & children will be deleted when exporting through the Root Export system")]
    [Space(20)]
    public bool deleteOnExport = true;  
}
