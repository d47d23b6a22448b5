/*
 * Holds the 6x6 puzzle board: a grid of Empty or Filled cells, the registered blocks, and the
 * input-lock and won flags. Blocks join through AddBlock, and UpdateCellsState rebuilds every
 * cell's state from the blocks' indices after a placement or a finished move. It also converts
 * between grid cells and local positions, with row 0 at the top. Init must run before any cell is
 * read or a block is added.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Veltafen
{
	public class BlocksField : Singleton<BlocksField>
	{		
		public enum CellState {Empty, Filled};

		/// <summary>
		/// Cells are 150 units square, so the board spans x from -450 to 450 and y from 450 down to
		/// -450.
		/// </summary>
		public const float BLOCK_SIZE = 150.0f;

		public const float START_X = -BLOCK_SIZE * 3f;

		public const float START_Y = BLOCK_SIZE * 3f;

		public class BlocksFieldCell
		{
			public int Row
			{
				get;
				set;
			}

			public int Column
			{
				get;
				set;
			}

			public CellState State
			{
				get;
				set;
			}
		}

		private BlocksFieldCell[,] cells;
		private List<Block> blocks = new List<Block>();

		private bool inputLocked;

		private bool isWinned;

		public bool IsInputLocked()
		{
			return inputLocked;
		}

		public void SetInputLocked(bool val)
		{
			inputLocked = val;
		}

		public bool IsWinned()
		{
			return isWinned;
		}

		public void SetWinned()
		{
			isWinned = true;
		}

		public void OnWinned()
		{
			SetWinned();

			Debug.Log("you winned");
		}
		
		public void Init()
		{
			cells = new BlocksFieldCell[6, 6];

			for(int i = 0; i < 6; ++i)
			{
				for(int j = 0; j < 6; ++j)
				{
					cells[i, j] = new BlocksFieldCell
					{
						Row = i,
						Column = j,
						State = CellState.Empty
					};
				}
			}
		}

		/// <summary>
		/// Coordinates outside the grid report empty. Block's scans set their own bounds, and this
		/// is what lets the red block move into columns 6 and 7.
		/// </summary>
		public bool IsEmpty(int row, int col)
		{
			if(row >= 0 && row < 6 && col >= 0 && col < 6)
				return cells[row, col].State == CellState.Empty;

			return true;
		}

		public BlocksFieldCell GetCell(int row, int col)
		{
			return cells[row, col];
		}

		public void AddBlock(Block block)
		{
			block.transform.parent = transform;
			block.SetRowCol(block.GetIndices()[0].Row, block.GetIndices()[0].Column);

			blocks.Add(block);

			UpdateCellsState();
		}

		/// <summary>
		/// Returns the cell's top-left corner, e.g. (2, 3) gives (0, 150).
		/// </summary>
		public Vector3 GetCellPos(int row, int col)
		{
			return new Vector3(START_X + col * BLOCK_SIZE, START_Y - row * BLOCK_SIZE, -0.2f);
		}

		/// <summary>
		/// Each column covers [left, left+150), and the last one is also closed on the right. A red
		/// block counts 8 columns. For example x = -300 gives column 1, and an x outside the range
		/// returns -1.
		/// </summary>
		public int GetColForX(float x, bool isRed)
		{
			int maxCols = isRed ? 8 : 6;

			for(int i = 0; i < maxCols; ++i)
			{
				if(i != maxCols - 1)
				{
					if(START_X + i * BLOCK_SIZE <= x && x < START_X + (i + 1) * BLOCK_SIZE)
						return i;					
				}
				else
				{
					if(START_X + i * BLOCK_SIZE <= x && x <= START_X + (i + 1) * BLOCK_SIZE)
						return i;					
				}
			}

			return -1;
		}

		/// <summary>
		/// Rows cover (top-150, top], and the last one is also closed at the bottom; y = 100 gives
		/// row 2, and a y outside returns -1.
		/// </summary>
		public int GetRowForY(float y)
		{
			for(int i = 0; i < 6; ++i)
			{
				if(i != 5)
				{
					if(START_Y - i * BLOCK_SIZE >= y && y > START_Y -(i +1) * BLOCK_SIZE)
						return i;					
				}
				else
				{
					if(START_Y - i * BLOCK_SIZE >= y && y >= START_Y -(i +1) * BLOCK_SIZE)
						return i;		
				}
			}

			return -1;
		}

		public CellState GetState(int row, int col)
		{
			return cells[row, col].State;
		}

		/// <summary>
		/// Full rebuild: a cell is Filled if any registered block lists it, and Empty otherwise.
		/// </summary>
		public void UpdateCellsState()
		{
			for(int i = 0; i < 6; ++i)
			{
				for(int j = 0; j < 6; ++j)
				{
					bool containsIndices = false;

					foreach(Block b in blocks)
					{
						if(b.ContainsIndices(i, j))
						{
							containsIndices = true;
							break;
						}
					}
					
					if(containsIndices)
					{
						cells[i, j].State = CellState.Filled;
					}
					else
					{
						cells[i, j].State = CellState.Empty;
					}
				}
			}
		}
	}
}
