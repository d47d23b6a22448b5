/*
 * parses <field> nodes into start layouts for the blocks puzzle, each a list of blocks with an
 * orientation, a red flag and the cells they cover, and hands out one field at random. The data
 * classes only hold what Read parsed.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	// the blocks puzzle's start fields
	public class BlockResourceManager
	{
		private List<FieldData> fields;

		public BlockResourceManager(List<FieldData> fields)
		{
			this.fields = fields;
		}

		public FieldData GetRandomField()
		{
			// picks from the fields in XML order through the GetRandomElement extension; a
			// document with no <field> leaves this list empty
			return fields.GetRandomElement();
		}

		// <field> with <block orientation red cells="row:column,..."/>
		public static BlockResourceManager Read(XmlNode parent)
		{
			List<FieldData> fields = new List<FieldData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name != "field")
					continue;
				List<BlockResourceData> blocks = new List<BlockResourceData>();
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name != "block")
						continue;
					List<BlockCellIndex> cells = new List<BlockCellIndex>();
					// empty entries are not dropped, so a trailing comma yields an empty cell and
					// int.Parse throws; "2:0,2:1" gives cells (2,0) and (2,1)
					foreach (string cell in child.GetStringAttribute("cells").Split(','))
					{
						// a cell without a colon leaves rc with one element, and rc[1] throws
						// IndexOutOfRangeException
						string[] rc = cell.Split(':');
						cells.Add(new BlockCellIndex(int.Parse(rc[0]), int.Parse(rc[1])));
					}
					blocks.Add(new BlockResourceData(
						(Block.BlockOrientation)System.Enum.Parse(typeof(Block.BlockOrientation), child.GetStringAttribute("orientation")),
						cells, bool.Parse(child.GetStringAttribute("red"))));
				}
				// a field with no <block> children is still added, with an empty block list
				fields.Add(new FieldData(blocks));
			}
			return new BlockResourceManager(fields);
		}
	}

	public class FieldData
	{
		private List<BlockResourceData> blocks;

		public FieldData(List<BlockResourceData> blocks)
		{
			this.blocks = blocks;
		}

		public List<BlockResourceData> GetBlocks() { return blocks; }
	}

	public class BlockResourceData
	{
		private Block.BlockOrientation orientation;
		private List<BlockCellIndex> indices;
		private bool red;

		public BlockResourceData(Block.BlockOrientation orientation, List<BlockCellIndex> indices, bool red)
		{
			this.orientation = orientation;
			this.indices = indices;
			this.red = red;
		}

		public Block.BlockOrientation GetOrientation() { return orientation; }

		// the cells the block covers
		public List<BlockCellIndex> GetIndices() { return indices; }

		// the red block is the one to get out
		public bool IsRed() { return red; }
	}

	public class BlockCellIndex
	{
		private int row;
		private int column;

		public BlockCellIndex(int row, int column)
		{
			this.row = row;
			this.column = column;
		}

		public int GetRow() { return row; }

		public int GetColumn() { return column; }
	}
}
