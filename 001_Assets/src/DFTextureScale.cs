/*
 * Resizes a Texture2D in place with point or bilinear sampling and splits the destination rows
 * across threads. Point and Bilinear both call ThreadedScale, which loads the source pixels and
 * the scale ratios into static fields that PointScale and BilinearScale read. It starts one thread
 * for every slice except the last, runs that last slice on the calling thread, then spins until
 * every slice has counted itself in finishCount. Only then does it resize the texture and write
 * the new pixels. All working state is static, so two scale calls must not run at the same time.
 */
using System;
using System.Threading;
using Core;
using UnityEngine;

[Serializable]

public class DFTextureScale : MonoBehaviour
{
	[NonSerialized] static Color32[] texColors;
	[NonSerialized] static Color32[] newColors;
	[NonSerialized] static int w;
	[NonSerialized] static float ratioX;
	[NonSerialized] static float ratioY;
	[NonSerialized] static int w2;
	/// <summary>
	/// Has one slot per slice, which rises from 0 to 1 when that slice's rows are written; the sum
	/// reaches cores only when all slices are done.
	/// </summary>
	[NonSerialized] static int[] finishCount;
	
	public static void Point (Texture2D tex, int newWidth, int newHeight) {
		ThreadedScale(tex, newWidth, newHeight, false);
	}
	
	public static void Bilinear (Texture2D tex, int newWidth, int newHeight) {
		ThreadedScale(tex, newWidth, newHeight, true);
	}

	static void ThreadedScale (Texture2D tex, int newWidth, int newHeight, bool useBilinear) {
		texColors = tex.GetPixels32();
		newColors = new Color32[newWidth * newHeight];
		if (useBilinear) {
			// Maps the last destination column onto the last source column, so the scaler can
			// still read xFloor + 1; for example, width 257 scaled to 128 gives a ratio of 256/128
			// = 2.
			ratioX = 1.0f / ((float)newWidth / (tex.width-1));
			ratioY = 1.0f / ((float)newHeight / (tex.height-1));
		}
		else {
			// Gives the source pixels per destination pixel; 256 scaled to 128 gives 2, so
			// destination x 5 reads source x 10.
			ratioX = ((float)tex.width) / newWidth;
			ratioY = ((float)tex.height) / newHeight;
		}
		w = tex.width;
		w2 = newWidth;
		// Capping at newHeight keeps slice at one row or more.
		var cores = Mathf.Min(SystemInfo.processorCount, newHeight);

		if (finishCount == null || finishCount.Length != cores) {
			finishCount = new int[cores];
		}
		else {
			for (int i = 0; i < finishCount.Length; i++) {
				finishCount[i] = 0;
			}
		}

		if (cores > 1) {
			var slice = newHeight/cores;
			int i = 0;
			TripleInt threadData;
			for (i = 0; i < cores-1; i++) {
				threadData = new TripleInt(slice * i, slice * (i + 1), i);
				Thread thread = useBilinear ? new Thread(data => BilinearScale((TripleInt)data)) : new Thread(data => PointScale((TripleInt)data));
				thread.Start(threadData);
			}
			// The final slice takes the leftover rows: for 10 rows on 4 cores the slices are 0-2,
			// 2-4, 4-6 and then 6-10.
			threadData = new TripleInt(slice * i, newHeight, i);
			if (useBilinear) BilinearScale(threadData);
			else PointScale(threadData);
			// Busy-waits, because newColors must be complete before Resize and SetPixels32 run.
			int finished = 0;
			while (finished < cores) {
				finished = 0;
				for (i = 0; i < cores; i++) {
					finished += finishCount[i];
				}
			}
		}
		else {
			TripleInt threadData = new TripleInt(0, newHeight, 0);
			if (useBilinear) BilinearScale(threadData);
			else PointScale(threadData);
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels32(newColors);
		tex.Apply();
	}
	
	static void PointScale (TripleInt threadData) {
		for (var y = threadData.Primary; y < threadData.Secondary; y++) {
			// Holds the start index of the nearest source row; p2 is the start of the destination
			// row.
			var p = Mathf.FloorToInt(y*ratioY)*w;
			var p2 = y*w2;
			for (var x = 0; x < w2; x++) {
				newColors[p2+x] = texColors[p + (int)(x*ratioX)];
			}
		}
		finishCount[threadData.Tertiary]++;
	}

	static void BilinearScale (TripleInt threadData) {
		for (var y = threadData.Primary; y < threadData.Secondary; y++) {
			var yFloor = (int)Mathf.Floor(y * ratioY);
			var y1 = yFloor * w;
			var y2 = (yFloor + 1) * w;
			var yw = y * w2;

			for (var x = 0; x < w2; x++) {
				var xFloor = (int)Mathf.Floor(x * ratioX);
				// Holds the fractional source position, which weights the right-hand neighbour.
				var xLerp = x * ratioX-xFloor;
				newColors[yw + x] = ColorLerpUnclamped(ColorLerpUnclamped(texColors[y1 + xFloor], texColors[y1 + xFloor + 1], xLerp), 
					ColorLerpUnclamped(texColors[y2 + xFloor], texColors[y2 + xFloor + 1], xLerp), y*ratioY-yFloor);
			}
		}
		finishCount[threadData.Tertiary]++;
	}

	/// <summary>
	/// Leaves the weight unclamped and truncates through the byte cast: r going from 100 to 200 at
	/// 0.25 gives 125.
	/// </summary>
	static Color32 ColorLerpUnclamped (Color32 c1, Color32 c2, float value) {
		return new Color32((byte)(c1.r + (c2.r - c1.r)*value), 
			(byte)(c1.g + (c2.g - c1.g)*value), 
			(byte)(c1.b + (c2.b - c1.b)*value),
			(byte)(c1.a + (c2.a - c1.a)*value));
	}
}
