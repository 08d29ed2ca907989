/*
 * Serializable base of the per-platform product settings (Mac, iOS, Facebook).
 */
using System;

[Serializable]
public class ProductConfig
{
}
