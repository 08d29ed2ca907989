/*
 * Declares PackageItem, a class with no members.
 */
using UnityEngine;

public class PackageItem{
}
