/*
 * A panel that starts the block puzzle. Init resets the field, takes a random field layout,
 * converts each block's index list into a MatrixIndex array and creates the block. Create builds
 * the panel prefab at a fixed position, then calls Init and Show.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class BlocksGameManager : BasePanel<object>
	{
		[SerializeField]
		private BlocksField blockField;
		
		public override string GetPanelName()
        {
            return "BLOCKS_MINIGAME_PANEL";
        }

		public override void Init(object initData)
		{
			base.Init(initData);

			// The field must be reset before blocks are created, because AddBlock rebuilds its
			// cell states.
			blockField.Init();

			FieldData fdata = Res.GetBlockResourceManager().GetRandomField();

			foreach(BlockResourceData b in fdata.GetBlocks())
			{
				MatrixIndex[] indices = new MatrixIndex[b.GetIndices().Count];
				
				var list = b.GetIndices();

				for(int i = 0; i < indices.Length; ++i)
				{
					indices[i] = new MatrixIndex {Row = list[i].GetRow(), Column = list[i].GetColumn()};
				}

				Block.CreateBlock(b.GetOrientation(), indices, b.IsRed());
			}
		}

		public static void Create()
		{
            // Init has to run before Show so that the blocks exist when the panel appears.
            GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetBlocksPanelPrefab(), 0f, 120f, -30f);
			obj.GetComponent<BlocksGameManager>().Init(null);
			obj.GetComponent<BlocksGameManager>().Show(null);
		}

		public static void FinishGame()
		{
            
		}
	}
}
