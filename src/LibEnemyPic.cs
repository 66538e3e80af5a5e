/*
 * Empty MonoBehaviour component with no fields, methods or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LibEnemyPic : MonoBehaviour
{

}
