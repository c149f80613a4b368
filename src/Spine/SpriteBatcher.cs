/*
 * Collects quads as SpriteBatchItems and submits them as indexed triangle lists in the order they
 * were created. Items come from a free queue and go back to it after each Draw, so steady frames
 * reuse the same objects. The index buffer only grows, while the vertex array is refilled on every
 * Draw. Consecutive items with the same texture share one draw call, and a texture change ends
 * that call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Spine {
/// <summary>
/// Draws batches of sprites and text using the same texture and shader. Supports effect passes. 
/// </summary>
public class SpriteBatcher {
	private const int InitialBatchSize = 256;
	/// <summary>
	/// That is 5461 items, so the highest vertex index, 5461 × 4 − 1 = 21843, still fits in a
	/// short.
	/// </summary>
	private const int MaxBatchSize = short.MaxValue / 6; // Max short is 32,767.
	private const int InitialVertexArraySize = 256;

	private readonly List<SpriteBatchItem> _batchItemList;

	private readonly Queue<SpriteBatchItem> _freeBatchItemQueue;

	private short[] _index;
	private VertexPositionColorTexture[] _vertexArray;

	public SpriteBatcher () {
		_batchItemList = new List<SpriteBatchItem>(InitialBatchSize);
		_freeBatchItemQueue = new Queue<SpriteBatchItem>(InitialBatchSize);

		EnsureArrayCapacity(InitialBatchSize);
	}

	/// <summary>
	/// A reused item may still hold vertex data from an earlier frame, so the caller must set all
	/// four vertices and the texture.
	/// </summary>
	public SpriteBatchItem CreateBatchItem () {
		SpriteBatchItem item;
		if (_freeBatchItemQueue.Count > 0)
			item = _freeBatchItemQueue.Dequeue();
		else
			item = new SpriteBatchItem();
		_batchItemList.Add(item);
		return item;
	}

	private void EnsureArrayCapacity (int numBatchItems) {
		int neededCapacity = 6 * numBatchItems;
		if (_index != null && neededCapacity <= _index.Length)
			return;

		short[] newIndex = new short[6 * numBatchItems];
		int start = 0;
		// Existing indices are kept and only the new quads are filled in.
		if (_index != null) {
			_index.CopyTo(newIndex, 0);
			start = _index.Length / 6;
		}
		// Quad i uses vertices 4i..4i+3 in the TL, TR, BL, BR order Draw writes, forming triangles
		// (TL, TR, BL) and (TR, BR, BL). Quad 2 gets indices 8, 9, 10, 9, 11, 10.
		for (int i = start; i < numBatchItems; i++) {
			newIndex[i * 6 + 0] = (short)(i * 4);
			newIndex[i * 6 + 1] = (short)(i * 4 + 1);
			newIndex[i * 6 + 2] = (short)(i * 4 + 2);
			newIndex[i * 6 + 3] = (short)(i * 4 + 1);
			newIndex[i * 6 + 4] = (short)(i * 4 + 3);
			newIndex[i * 6 + 5] = (short)(i * 4 + 2);
		}
		_index = newIndex;

		// Not copied, since Draw rewrites every vertex it uses before each flush.
		_vertexArray = new VertexPositionColorTexture[4 * numBatchItems];
	}

	public void Draw (GraphicsDevice device) {
		if (_batchItemList.Count == 0)
			return;

		int offset = 0;
		int numBatchItems = _batchItemList.Count;
		while (numBatchItems > 0) {
			int batchSize = 0;
			int vertexOffset = 0;
			Texture2D texture = null;

			int numSprites = numBatchItems;
			if (numSprites > MaxBatchSize) numSprites = MaxBatchSize;

			EnsureArrayCapacity(numSprites);

			// Textures A, A, B give one call for the two A quads and one for B. The first item
			// always counts as a change, and that flush finds nothing to draw.
			for (int i = 0; i < numSprites; i++, offset++) {
				SpriteBatchItem item = _batchItemList[offset];
				bool textureChanged = !ReferenceEquals(item.Texture, texture);
				if (textureChanged) {
					FlushVertexArray(device, batchSize, vertexOffset);
					texture = item.Texture;
					// Each run restarts at vertex 0, so batchSize stays 0 and every flush draws
					// from the start of the array.
					batchSize = vertexOffset = 0;
					device.Textures[0] = texture;
				}
				_vertexArray[vertexOffset++] = item.vertexTL;
				_vertexArray[vertexOffset++] = item.vertexTR;
				_vertexArray[vertexOffset++] = item.vertexBL;
				_vertexArray[vertexOffset++] = item.vertexBR;
				item.Texture = null;
				_freeBatchItemQueue.Enqueue(item);
			}
			FlushVertexArray(device, batchSize, vertexOffset);

			numBatchItems -= numSprites;
		}

		_batchItemList.Clear();
	}

	private void FlushVertexArray (GraphicsDevice device, int start, int end) {
		if (start == end) return;

		int vertexCount = end - start;
		// Two triangles per four vertices, so 12 vertices draw 6 triangles. The caller always
		// passes 0 as start, which matches the array offset of 0.
		device.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, _vertexArray, 0, vertexCount, _index, 0, vertexCount / 4 * 2, VertexPositionColorTexture.VertexDeclaration);
	}
}

public class SpriteBatchItem {
	public Texture2D Texture;
	public VertexPositionColorTexture vertexTL;
	public VertexPositionColorTexture vertexTR;
	public VertexPositionColorTexture vertexBL;
	public VertexPositionColorTexture vertexBR;
}
}
