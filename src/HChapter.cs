/*
 * HChapter adds nothing to Chapter; it gives the same row layout a separate type.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class HChapter : Chapter
{
}
