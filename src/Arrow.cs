/*
 * Arrow is a TDAmmo that adds no members of its own.
 */
using UnityEngine;

public class Arrow : TDAmmo {
}
