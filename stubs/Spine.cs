// Stand-in for the Spine runtime (Spine, Spine.Unity): animations are named spans of time that fire
// their events as the engine runs; nothing is drawn. The scene hands in the skeleton's data. Not
// Spine's code.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public string Name { get; }

        public EventData(string name) => Name = name;
    }

    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }

    public class Animation
    {
        public string Name { get; }
        public List<Event> Events { get; } = new List<Event>();

        public Animation(string name) => Name = name;
    }

    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();
    }

    public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

    public class TrackEntry
    {
        internal Animation animation;
        internal float time;
        internal int fired;

        public event EventDelegate Event;

        internal void Fire(AnimationState state, int trackIndex, Spine.Event e) => Event?.Invoke(state, trackIndex, e);
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data) => this.data = data;

        /// <summary>Replaces what the track plays. Only one pass is played.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animation = data.Animations.Find(a => a.Name == animationName) };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Moves every track on, firing the events whose time is reached, in order.</summary>
        public void Update(float delta)
        {
            foreach (var track in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                var entry = track.Value;
                entry.time += delta;
                var events = entry.animation.Events;
                while (entry.fired < events.Count && events[entry.fired].Time <= entry.time + 0.001f)
                    entry.Fire(this, track.Key, events[entry.fired++]);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonData skeletonData;
        AnimationState state;

        public AnimationState AnimationState => state ??= new AnimationState(skeletonData);

        void Update() => AnimationState.Update(Time.deltaTime);
    }
}
