/*
 * Pairs a file path and time offset with an untyped image object.
 */
using System;

namespace VideoBar.Models
{
  public class ImageHolder
  {
    public string IhPath { get; set; } = "";
    public TimeSpan IhPastTimeSpan { get; set; } = TimeSpan.FromSeconds(0);
    public object IhBmf { get; set; }
  }
}
