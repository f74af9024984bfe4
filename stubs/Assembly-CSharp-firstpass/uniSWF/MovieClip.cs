// Stand-in for uniSWF (pumpkin.events.CEvent; pumpkin.display DisplayObject, DisplayObjectContainer, Sprite,
// Graphics, Stage, MovieClip; pumpkin.swf.MovieClipPlayer); not uniSWF. No SWF data and no drawing.
// The clip model, in place of the SWF's timelines:
// - Every clip has FrameCount (120) frames, 1..totalFrames; frame 0 means the first. A playing clip moves one
//   frame per step (MovieClipBehaviour steps it fps times a second) and stops on its last frame.
// - Frame scripts (addFrameScript, one per frame number or label; a new one replaces the old) run when the
//   clip steps onto their frame, and on the step after a gotoAndPlay onto it.
// - Labels are made up when first named. A label "Name_S" starts Name's section, "Name_E" ends it, any other
//   "Name_X" lies in between; a section is SectionLength (30) frames, and sections follow each other in
//   the order their names are first seen. So "Touch_S" < "Touch_E" < "Play_S" < "Play_P" < "Play_E".
// - Children (getChildByName) are made up when first named.
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.events
{
	public class CEvent
	{
		public string type;
		public object target;

		public CEvent(string type, object target) { this.type = type; this.target = target; }
	}
}

namespace pumpkin.display
{
	public class DisplayObject
	{
		public string name;
		public float x, y;
		public float scaleX = 1f, scaleY = 1f;
		public DisplayObjectContainer parent;
	}

	public class DisplayObjectContainer : DisplayObject
	{
		readonly List<DisplayObject> mChildren = new List<DisplayObject>();

		public void addChild(DisplayObject child)
		{
			if (child.parent != null) child.parent.mChildren.Remove(child);
			child.parent = this;
			mChildren.Add(child);
		}

		public T getChildByName<T>(string name) where T : DisplayObject, new()
		{
			foreach (DisplayObject child in mChildren) if (child.name == name && child is T) return (T)child;
			T made = new T();
			made.name = name;
			addChild(made);
			return made;
		}
	}

	public class Graphics
	{
		public void clear() { }
		public void drawRectUV(Texture2D texture, Rect uv, Rect rect) { }
		public void drawRectUV(Material material, Rect uv, Rect rect) { }
	}

	public class Sprite : DisplayObjectContainer
	{
		public readonly Graphics graphics = new Graphics();
	}

	// The root of a MovieClipBehaviour's clips; host is that behaviour.
	public class Stage : DisplayObjectContainer
	{
		public Component host;

		public Stage(Component host) { this.host = host; }
	}

	public class MovieClip : pumpkin.swf.MovieClipPlayer
	{
		public MovieClip() { }
		public MovieClip(string uri) { }
	}
}

namespace pumpkin.swf
{
	using pumpkin.events;

	public class MovieClipPlayer : pumpkin.display.Sprite
	{
		public delegate void FrameCallback(CEvent e);

		public const int FrameCount = 120;
		public const int SectionLength = 30;

		readonly Dictionary<int, FrameCallback> mFrameScripts = new Dictionary<int, FrameCallback>();
		readonly Dictionary<string, FrameCallback> mLabelScripts = new Dictionary<string, FrameCallback>();
		readonly Dictionary<string, int> mLabels = new Dictionary<string, int>();
		readonly List<string> mSections = new List<string>();
		int mFrame = 1;
		bool mPlaying = true;
		bool mEntering;

		public int totalFrames { get { return FrameCount; } }
		public int getTotalFrames() { return FrameCount; }
		public int currentFrame { get { return mFrame; } }

		public static void clearContextCache() { }

		public int getFrameLabel(string label)
		{
			int frame;
			if (mLabels.TryGetValue(label, out frame)) return frame;
			int cut = label.LastIndexOf('_');
			string section = cut > 0 ? label.Substring(0, cut) : label, part = cut > 0 ? label.Substring(cut + 1) : "";
			if (!mSections.Contains(section)) mSections.Add(section);
			int start = mSections.IndexOf(section) * SectionLength + 1;
			if (part == "S") frame = start;
			else if (part == "E") frame = start + SectionLength - 1;
			else
			{
				frame = start + SectionLength / 2;
				while (mLabels.ContainsValue(frame)) frame++;
			}
			return mLabels[label] = frame;
		}

		public void addFrameScript(int frame, FrameCallback callback) { mFrameScripts[frame] = callback; }
		public void addFrameScript(string label, FrameCallback callback) { getFrameLabel(label); mLabelScripts[label] = callback; }

		public void play() { mPlaying = true; }
		public void stop() { mPlaying = false; }

		public void gotoAndPlay(int frame) { GoTo(frame); mPlaying = true; mEntering = true; }
		public void gotoAndPlay(string label) { gotoAndPlay(getFrameLabel(label)); }
		public void gotoAndStop(int frame) { GoTo(frame); mPlaying = false; mEntering = false; }

		void GoTo(int frame) { mFrame = Mathf.Clamp(frame, 1, FrameCount); }

		// One frame of the timeline.
		public void Step()
		{
			if (mEntering) mEntering = false;
			else if (mPlaying && mFrame < FrameCount) mFrame++;
			else return;
			if (mFrame == FrameCount) mPlaying = false;
			RunScripts(mFrame);
		}

		void RunScripts(int frame)
		{
			FrameCallback callback;
			if (mFrameScripts.TryGetValue(frame, out callback) && callback != null) callback(new CEvent("enterFrame", this));
			foreach (KeyValuePair<string, FrameCallback> script in new List<KeyValuePair<string, FrameCallback>>(mLabelScripts))
				if (mFrame == frame && mLabels[script.Key] == frame && script.Value != null) script.Value(new CEvent("enterFrame", this));
		}
	}
}
