/*
 * Shared cutscene types: delegates for cutscene and shot events, enums for item and track genres,
 * playback and start modes, property kinds and revert choice, and interfaces for single- or
 * multi-actor tracks and for optimizable, bakeable or revertable items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);

	public enum CutsceneItemGenre
	{
		ActorItem,
		AudioClipItem,
		CameraShot,
		CurveClipItem,
		GlobalItem,
		MecanimItem,
		MultiActorCurveClipItem,
		TransformItem,
		ComponentItem,
	}

	public interface IActorTrack
	{
		Transform Actor { get; }
	}

	public interface IMultiActorTrack
	{
		List<Transform> Actors { get; }
	}

	/// <summary>
	/// It has no access modifier, so, like IBakeable and IRevertable, it is internal to its
	/// assembly.
	/// </summary>
	interface IOptimizable
	{
		bool CanOptimize { get; set; }
		void Optimize();
	}

	public enum PlaybackMode
	{
		Disabled,
		Runtime,
		EditMode,
		RuntimeAndEdit,
	}

	public enum PropertyTypeInfo
	{
		Color,
		Double,
		Float,
		Int,
		Long,
		None,
		Quaternion,
		Vector2,
		Vector3,
		Vector4,
	}

	public enum RevertMode
	{
		Revert,
		Finalize,
	}

	public enum StartMethod
	{
		OnStart,
		OnTrigger,
		None,
	}

	public enum TimelineTrackGenre
	{
		GlobalTrack,
		ActorTrack,
		MultiActorTrack,
		CharacterTrack,
		ShotTrack,
	}
}

namespace CinemaDirector.Helpers
{
	interface IBakeable
	{
		void Bake();
	}

	interface IRevertable
	{
		/// <summary>
		/// Edit mode and runtime each keep their own Revert or Finalize choice.
		/// </summary>
		RevertMode EditorRevertMode { get; set; }
		RevertMode RuntimeRevertMode { get; set; }
		RevertInfo[] CacheState();
	}
}
