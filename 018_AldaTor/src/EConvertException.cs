/*
 * Exception subclass that can be built with or without a message text.
 */
using System;

public class EConvertException : Exception {
  public EConvertException (string msg) : base (msg) {
  }
  public EConvertException () {
  }
}
