/*
 * Component that requires a NoLine on the same GameObject and adds nothing else.
 */
using UnityEngine;

[RequireComponent(typeof(NoLine))]
public class SectionOceanLine : MonoBehaviour
{

    public SectionOceanLine() {
    }
}
