/*
 * Tests that managed wrappers and native Objective-C objects stay matched and that values cross
 * the bridge intact. A native handle must map back to one wrapper, and Foundation collections,
 * strings, data, dates and colours must keep and convert what is put in. Attributed strings must
 * report the run an index lies in. The default notification centre must deliver a post only while
 * a callback is subscribed, and the undo manager must treat a grouping as one step. Each test
 * builds its own objects; the default centre is the only shared state.
 */
using System;
using System.Drawing;
using GNUstep.AppKit;
using GNUstep.Foundation;
using Xunit;

namespace Tests.GNUstep
{
	public class BridgeTests
	{
		[Fact]
		public void SameHandleGivesSameWrapper()
		{
			var made = new NSMutableArray();
			// Looking up the handle of a wrapper made in managed code must return that same
			// instance, not a second wrapper.
			Assert.Same(made, ObjcRuntime.GetId(made.Handle));

			// An object the runtime made is wrapped once, as its class, and kept while retained.
			IntPtr p = ObjC.Runtime.class_createInstance(NSMutableArray.ObjectiveCClass.Handle, 0);
			((NSMutableArray)ObjcRuntime.GetId(p)).AddObject(made);
			// A forced collection, with finalizers drained, runs before the second lookup, so a
			// wrapper that only the managed side kept would be gone; finding made still inside
			// shows the native array and its contents survived.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			var again = (NSMutableArray)ObjcRuntime.GetId(p);
			Assert.Same(made, again.ObjectAtIndex(0));
			// The wrapper is typed from the runtime class, so the native object reports NSArray
			// kind.
			Assert.True(again.IsKindOfClass(NSArray.ObjectiveCClass));
		}

		[Fact]
		public void CollectionsKeepWhatIsPutIn()
		{
			var a = new NSString("a");
			var list = new NSMutableArray();
			list.Init();
			list.AddObject(a);
			list.AddObject(new NSString("b"));
			Assert.Same(a, list.ObjectAtIndex(0));
			// IndexOfObject matches by value, so a fresh "b" is found at 1.
			// IndexOfObjectIdenticalTo matches by identity, so a fresh "a" is not found, and that
			// not-found index reads as -1 once cast to int.
			Assert.Equal(1u, list.IndexOfObject(new NSString("b")));
			Assert.Equal(-1, (int)list.IndexOfObjectIdenticalTo(new NSString("a")));
			var same = new NSMutableArray();
			same.AddObjectsFromArray((NSArray)NSArray.cls_ArrayWithObject(new NSString("a")));
			same.AddObject(new NSString("b"));
			// Equality compares elements by value, so an array built by a different path with
			// equal strings compares equal to list.
			Assert.True(list.IsEqualToArray(same));
			foreach (NSString s in list)
				Assert.True(list.ContainsObject(s));

			// userInfo keys are matched by value, as DocumentForm looks up "branch".
			var info = NSDictionary.cls_DictionaryWithObjectForKey(list, new NSString("branch"));
			Assert.Same(list, info.ObjectForKey(new NSString("branch")));

			// NSString and string convert implicitly both ways. Length counts characters, so
			// "Wörter" gives 6 with ö as one unit.
			string text = new NSString("Wörter");
			NSString back = text;
			Assert.Equal(6u, back.Length());

			var data = new NSData(new byte[] { 1, 2, 3, 4 });
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, data.GetBytes());
			var part = new byte[2];
			// This copies two bytes from offset 2, giving {3, 4}; offset 3 with length 2 would run
			// past the fourth byte and must throw.
			data.GetBytes(part, 2, 2);
			Assert.Equal(new byte[] { 3, 4 }, part);
			Assert.Throws<ArgumentOutOfRangeException>(() => data.GetBytes(part, 3, 2));
		}

		[Fact]
		public void ValuesConvertBothWays()
		{
			DateTime? picked = new DateTime(2024, 1, 5);
			// A nullable DateTime converts to NSDate and back unchanged, and a calendar date made
			// from the same seconds since 1970 compares equal.
			NSDate date = (NSDate)picked;
			Assert.Equal(picked.Value, (DateTime)date);
			Assert.True(date.IsEqualToDate(new NSCalendarDate().InitWithTimeIntervalSince1970(date.TimeIntervalSince1970())));
			// DistantPast must hand back the same wrapper on every call.
			Assert.Same(NSDate.cls_DistantPast(), NSDate.cls_DistantPast());

			Color c = Color.FromArgb(128, 10, 200, 255);
			// Alpha 128 must survive the trip through NSColor, and Color.Empty maps to null rather
			// than to a colour.
			Assert.Equal(c.ToArgb(), ((Color)(NSColor)c).ToArgb());
			Assert.True(((NSColor)c).IsEqual((NSColor)c));
			Assert.Null((NSColor)Color.Empty);
		}

		[Fact]
		public void AttributeRunsShowMixedText()
		{
			var text = new NSMutableAttributedString();
			text.InitWithString(new NSString("abcde"));
			var key = new NSString("NSColor");
			// Red covers indices 0 to 2 and blue covers 3 to 4.
			text.AddAttributeValueRange(key, (NSColor)Color.Red, new NSRange(0, 3));
			text.AddAttributeValueRange(key, (NSColor)Color.Blue, new NSRange(3, 2));
			var run = new NSRange();
			// Index 1 lies in the red run, so the value is red and run is filled with that whole
			// run, {0, 3}.
			Assert.Equal(Color.Red.ToArgb(), ((Color)(NSColor)text.AttributeAtIndexEffectiveRange(key, 1, ref run)).ToArgb());
			Assert.Equal(new NSRange(0, 3), run);
			Assert.Equal("abcde", text.String().ToString());
		}

		[Fact]
		public void ObserverGetsPostedNotification()
		{
			var center = NSNotificationCenter.cls_DefaultCenter();
			NSNotification got = null;
			NSCallback observer = n => got = n;
			center.Notification += observer;
			var sender = new NSObject();
			center.PostNotificationNameObjectUserInfo(new NSString("UpdateMapTabs"), sender, new NSDictionary());
			center.Notification -= observer;
			// This post comes after removal; if the observer still fired, got would hold "Other",
			// so the asserts below also show that unsubscribing stops delivery.
			center.PostNotificationNameObject(new NSString("Other"), null);

			Assert.Equal("UpdateMapTabs", got.Name().ToString());
			Assert.Same(sender, got.Object());
			Assert.NotNull(got.UserInfo());
		}

		[Fact]
		public void UndoGroupUndoesAndRedoesAsOne()
		{
			var undo = new NSUndoManager();
			int value = 0;
			// Set registers an undo that restores the previous value before assigning, so each
			// call is undoable and undoing re-registers a redo.
			void Set(int v)
			{
				int old = value;
				undo.RegisterUndo(() => Set(old));
				value = v;
			}
			undo.BeginUndoGrouping();
			Set(1);
			Set(2);
			undo.EndUndoGrouping();
			undo.SetActionName(new NSString("Typing"));

			// Both Set calls sit in one group, so a single Undo restores 0, leaves nothing to
			// undo, and keeps the action name for redo.
			undo.Undo();
			Assert.Equal(0, value);
			Assert.False(undo.CanUndo());
			Assert.Equal("Typing", undo.RedoActionName().ToString());
			undo.Redo();
			Assert.Equal(2, value);
			Assert.False(undo.CanRedo());

			// A change outside any group opens one, as after loading a file; it is closed and cleared.
			Set(3);
			// Level 1 shows that Set(3) opened a group by itself.
			Assert.Equal(1, undo.GroupingLevel());
			// Open groups are closed before clearing, and ending a group when none is open then
			// throws.
			while (undo.GroupingLevel() > 0)
				undo.EndUndoGrouping();
			undo.RemoveAllActions();
			Assert.False(undo.CanUndo());
			Assert.Throws<ObjectiveCException>(() => undo.EndUndoGrouping());
		}
	}
}
