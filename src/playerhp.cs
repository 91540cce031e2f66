/*
 * An empty MonoBehaviour; attaching it changes nothing at run time.
 */
using UnityEngine;

public class playerhp : MonoBehaviour
{
}
