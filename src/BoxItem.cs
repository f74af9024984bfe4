/*
 * Boxitem adds nothing to Box; it gives the same row layout and GenDropID a separate type.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Boxitem : Box
{
}
