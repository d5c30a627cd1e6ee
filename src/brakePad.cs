/*
 * Inherits gasPad unchanged; all of its behaviour comes from that class.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class brakePad : gasPad
{
}
