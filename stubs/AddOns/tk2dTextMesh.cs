// Replacement for the 2D Toolkit text mesh (tk2dTextMesh): a component holding its text.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}
