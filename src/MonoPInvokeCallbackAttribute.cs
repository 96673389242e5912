/*
 * Marks methods as callbacks; the constructor accepts a Type but discards it.
 */
using UnityEngine;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
  public MonoPInvokeCallbackAttribute(Type type) { }
}
