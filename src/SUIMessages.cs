/*
 * Panel type with no members of its own; its behaviour comes from SUI.
 */
using UnityEngine;

public class SUIMessages : SUI
{
}
