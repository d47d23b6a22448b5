/*
 * A sliding piece of the 6x6 block puzzle that the BlocksField singleton owns. Init stores the
 * piece's length, orientation, occupied cells and red flag. SetRowCol, called through
 * BlocksField.AddBlock, then places it so that its local position is the top-left corner of its
 * first cell. Each frame Update moves any snap animation forward. On the iPhone player it also
 * turns a touch drag into motion along the piece's axis, clamped at the nearest filled cell, and
 * on release it picks a target cell, rewrites the indices and animates there. Field cell states
 * are rebuilt when SetRowCol sets indices and when an animation ends, and the red piece reports a
 * win once its first column reaches 6.
 */
using UnityEngine;
using System;

namespace Veltafen
{
	public class Block : MonoBehaviour
	{
		/// <summary>
		/// Length of the snap animation in seconds. Update divides the elapsed time by it, so after
		/// 0.1 s t is 0.5 and the block sits halfway.
		/// </summary>
		private float moveTime = 0.2f;	

		/// <summary>
		/// Length in cells. Every loop over indices runs to this count, and CreateBlock passes
		/// indices.Length for it.
		/// </summary>
		private int numberCells;

		public enum BlockOrientation { Vertical, Horizontal };

        public enum MoveDirection { right, left, up, down};

		private BlockOrientation orientation;

		/// <summary>
		/// Grid cells the block covers, with index 0 the top or leftmost cell, which anchors every
		/// limit and snap calculation. The array is kept by reference, so writes here change the
		/// caller's array too.
		/// </summary>
		private MatrixIndex[] indices;

		/// <summary>
		/// Marks the target block, which may travel right to column 8 instead of 6 and is the only
		/// one checked for the win.
		/// </summary>
		private bool isRed;

		private bool isMoving;
        
        /// <summary>
        /// Start point, end point and elapsed time of the current snap animation, set by MoveToCell
        /// and advanced in Update.
        /// </summary>
        private Vector3 tempStartPos;

        private Vector3 tempEndPos;

        private MoveDirection tempDirection;

        private float tempTimer;

        /// <summary>
        /// Must run before the block is placed or updated, because the other methods read
        /// orientation, numberCells and indices.
        /// </summary>
        public void Init(int numCells, BlockOrientation orient, MatrixIndex[] indices, bool isRed)
		{
			orientation = orient;
			numberCells = numCells;
			this.indices = indices;
			this.isRed = isRed;
		}

		/// <summary>
		/// Puts the block's top-left corner on the given cell, e.g. (1, 2) gives local (-150, 300),
		/// then rewrites indices from that cell.
		/// </summary>
		public void SetRowCol(int row, int col)
		{
			transform.localPosition = BlocksField.GetSingleton(false).GetCellPos(row, col);			

			UpdateIndices(row, col);
		}

		// set indices to row and col
		private void UpdateIndices(int startRow, int startCol)
		{

			// Horizontal blocks keep the row and take consecutive columns, so start (2, 1) with 3
			// cells gives (2,1), (2,2) and (2,3). Vertical blocks do the same down the rows.
			if(orientation == BlockOrientation.Horizontal)
			{				
				for(int  i = 0; i < numberCells; ++i)
				{
					indices[i].Row = startRow;
					indices[i].Column = startCol + i;
				}			
			}
			else if(orientation == BlockOrientation.Vertical)
			{
				for(int  i = 0; i < numberCells; ++i)
				{
					indices[i].Row = startRow + i;
					indices[i].Column = startCol;
				}		
			}
	
			// Rebuilt at once so that other blocks' drag limits see the new occupancy.
			BlocksField.GetSingleton(false).UpdateCellsState();
		}

		/// <summary>
		/// Left edge plus width, which is numberCells cells for horizontal blocks and one cell for
		/// vertical ones; a 2-cell horizontal block at -450 gives -150.
		/// </summary>
		public float GetRightX()
		{
			if(orientation == BlockOrientation.Horizontal)
			{
				return transform.localPosition.x + BlocksField.BLOCK_SIZE * numberCells;
			}
			else
			{
				return transform.localPosition.x + BlocksField.BLOCK_SIZE;	
			}
		}

		public float GetLeftX()
		{
			return transform.localPosition.x;
		}

		public float GetUpY()
		{
			return transform.localPosition.y;
		}

		/// <summary>
		/// Assumes the block is numberCells tall. In this code it is called only for vertical
		/// blocks.
		/// </summary>
		public float GetDownY()
		{
			return transform.localPosition.y - BlocksField.BLOCK_SIZE * numberCells;
		}

		/// <summary>
		/// Scans left along the block's row while cells are empty and stops at the first filled
		/// column or at -1. It returns the left edge of the cell after that one, which is the
		/// farthest the left edge may go. Example: from column 3, with column 2 empty and column 1
		/// filled, it gives -450 + 2*150 = -150.
		/// </summary>
		public float GetLeftAllowedXFor(int column)
		{
			int nextColumn = column - 1;
			while(nextColumn >= 0 && BlocksField.GetSingleton(false).IsEmpty(indices[0].Row, nextColumn))
			{
				nextColumn--;
			}

			return BlocksField.START_X + (nextColumn + 1) * BlocksField.BLOCK_SIZE;
		}

		/// <summary>
		/// Scans from the first column past the block's right end while cells are empty. IsEmpty
		/// reports cells outside the grid as empty, so a red block scans to column 8 and gets 750,
		/// while other blocks stop at 6 (x = 450). If the next column is filled, the result equals
		/// the current right edge.
		/// </summary>
		public float GetRightAllowedXFor(int column)
		{
			int nextColumn = column + numberCells;
			int maxColumns = isRed ? 8 : 6;
			while(nextColumn < maxColumns && BlocksField.GetSingleton(false).IsEmpty(indices[0].Row, nextColumn))
			{
				nextColumn++;
			}

			return BlocksField.START_X + (nextColumn) * BlocksField.BLOCK_SIZE;
		}

		/// <summary>
		/// Scans upward from the row above while cells are empty and stops at a filled row or at
		/// -1. Because y shrinks as rows grow, from row 3 with row 2 empty and row 1 filled it
		/// gives 450 - 2*150 = 150.
		/// </summary>
		public float GetUpAllowedYFor(int row)
		{
			int nextRow = row - 1;
			while(nextRow >= 0 && BlocksField.GetSingleton(false).IsEmpty(nextRow, indices[0].Column))
			{
				nextRow--;
			}

			return BlocksField.START_Y - (nextRow + 1) * BlocksField.BLOCK_SIZE;
		}

		/// <summary>
		/// Scans down from the row below the block to at most row 6, which is y = -450 at the
		/// board's bottom.
		/// </summary>
		public float GetDownAllowedYFor(int row)
		{
			int nextRow = row + numberCells;
			while(nextRow < 6 && BlocksField.GetSingleton(false).IsEmpty(nextRow, indices[0].Column))
			{
				nextRow++;
			}

			return BlocksField.START_Y - (nextRow) * BlocksField.BLOCK_SIZE;
		}

		public bool ContainsIndices(int row, int col)
		{
			foreach(MatrixIndex curIndex in indices)
			{
				if(curIndex.Row == row && curIndex.Column == col)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Decides whether a horizontal drag of dx may be applied and puts the distance to use in
		/// moddx. A move that stays strictly inside the limit passes unchanged. A longer one is cut
		/// to the remaining gap, so right edge 0, limit 150 and dx 200 give 150, and a zero gap
		/// refuses the drag. The limits come from indices, which change only on release, so they
		/// stay fixed for the whole drag, and vertical blocks always get false.
		/// </summary>
		private bool IsAllowedDragX(float dx, out float moddx)
		{
			moddx = dx;

			if(orientation == BlockOrientation.Horizontal)
			{
				float lftAllowedX = GetLeftAllowedXFor(indices[0].Column);
				float rightAllowedX = GetRightAllowedXFor(indices[0].Column);

				if(dx > 0)
				{
					if(GetRightX() + dx < rightAllowedX)
						return true;
					else
					{
						float newdx = rightAllowedX - GetRightX();
						if(newdx > 0)
						{
							moddx = newdx;
							return true;
						}
					}
				}
				else
				{
					if(GetLeftX() + dx > lftAllowedX)
						return true;
					else
					{
						float newdx = lftAllowedX - GetLeftX();
						if(newdx < 0)
						{
							moddx = newdx;
							return true;
						}						
					}
				}				
			}

			return false;
		}

		/// <summary>
		/// Mirrors IsAllowedDragX for vertical blocks. Positive dy moves up toward the upper limit
		/// and negative dy moves down toward the lower one, so top 150, upper limit 300 and dy 200
		/// give 150. Horizontal blocks always get false.
		/// </summary>
		private bool IsAllowedDragY(float dy, out float moddy)
		{
			moddy = dy;

			if(orientation == BlockOrientation.Vertical)
			{
				float lftAllowedY = GetUpAllowedYFor(indices[0].Row);
				float rightAllowedY = GetDownAllowedYFor(indices[0].Row);

				if(dy > 0)
				{
					if(GetUpY() + dy < lftAllowedY)
						return true;
					else
					{
						float newdy = lftAllowedY - GetUpY();
						if(newdy > 0)
						{
							moddy = newdy;
							return true;
						}
					}
				}
				else
				{
					if(GetDownY() + dy > rightAllowedY)
						return true;
					else
					{
						float newdy = rightAllowedY - GetDownY();
						if(newdy < 0)
						{
							moddy = newdy;
							return true;
						}						
					}
				}				
			}

			return false;
		}
		
		/// <summary>
		/// Rewrites only the columns and leaves field state as it is. The state is rebuilt when the
		/// snap animation started with this call finishes.
		/// </summary>
		public void SetIndicesToColumn(int col)
		{
			if(orientation == BlockOrientation.Horizontal)
			{
				for(int  i = 0; i < numberCells; ++i)
				{
					indices[i].Column = col + i;					
				}
			}
		}

		/// <summary>
		/// Counterpart for vertical blocks; blocks of other orientations are left unchanged.
		/// </summary>
		public void SetIndicesToRow(int row)
		{
			if(orientation == BlockOrientation.Vertical)
			{
				for(int  i = 0; i < numberCells; ++i)
				{
					indices[i].Row = row + i;					
				}
			}
		}

		/// <summary>
		/// Starts an animation from the current position to the cell's top-left corner. Update
		/// moves the block there and clears isMoving.
		/// </summary>
		private void MoveToCell(int row, int col)
		{
            tempStartPos = transform.localPosition;
            tempEndPos = BlocksField.GetSingleton(false).GetCellPos(row, col);
            tempTimer = 0;
			isMoving = true;
		}

        /// <summary>
        /// dragStartMousePos holds the previous frame's world touch point, so each delta covers one
        /// frame only. touchBegin and touchEnd give the net direction used on release.
        /// </summary>
        private Vector3 dragStartMousePos;
        private Vector3 dragCurMousePos;
        private bool dragging;

        private Vector3 touchBegin, touchEnd;

        void Update()
        {
            if(isMoving)
            {
                tempTimer += Time.deltaTime;

                float t = tempTimer / moveTime;

                Vector3 newpos = Vector3.Lerp(tempStartPos, tempEndPos, t);
                
                transform.localPosition = newpos;

                // At the end the block is pinned to the target, and the field is rebuilt from the
                // indices written when the move began.
                if(t >= 1)
                {                    
                    isMoving = false;
                    transform.localPosition = tempEndPos;
                    BlocksField.GetSingleton(false).UpdateCellsState();
                }
            }

            if(!BlocksField.GetSingleton(false).IsInputLocked() && !BlocksField.GetSingleton(false).IsInputLocked())
            {            
            
                // Touch dragging runs only on the iPhone player. Other platforms go straight to
                // the win check.
                if(Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if(Input.touchCount > 0)
                    {
                        if(!dragging)
                        {
                            // A drag starts only when the main camera raycast hits an object with
                            // this block's name, and CreateBlock makes each name unique. Returning
                            // skips the win check for this frame.
                            if(SceneUtils.MainCameraRaycastName(Input.touches[0].position) == gameObject.name)
                            {
                                dragStartMousePos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                                touchBegin = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                                dragging = true;
                                return;
                            }
                            
                        }
                        else
                        {
                            Touch touch = Input.touches[0];

                            if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                            {
                                dragCurMousePos = Camera.main.ScreenToWorldPoint(touch.position);

                                float dx = dragCurMousePos.x - dragStartMousePos.x;
                                float dy = dragCurMousePos.y - dragStartMousePos.y;

                                // The current point becomes the reference, so the next frame
                                // measures from here.
                                dragStartMousePos = dragCurMousePos;

                                // Only the component along the block's axis is used.
                                if(orientation == BlockOrientation.Horizontal)
                                {    
                                    if(dx != 0)
                                    {
                                        float moddx = 0;

                                        if(IsAllowedDragX(dx, out moddx))
                                        {
                                            transform.localPosition += new Vector3(moddx, 0, 0);
                                        }
                                    }
                                }
                                else
                                {
                                    if(dy != 0)
                                    {
                                        float moddy = 0;

                                        if(IsAllowedDragY(dy, out moddy))
                                        {
                                            transform.localPosition += new Vector3(0, moddy, 0);
                                        }
                                    }
                                }

                                return;
                            }
                            else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                            {
                                // On release the target cell follows the net direction since the
                                // touch began, not the last frame's motion.
                                dragging = false;  
                                touchEnd = Camera.main.ScreenToWorldPoint(touch.position);
                                Vector3 diff = touchEnd - touchBegin;
                                {
                                    if(orientation == BlockOrientation.Horizontal)
                                    {
                                        // For rightward or zero net motion, take the column under
                                        // the right edge; its intervals are half-open, so an edge
                                        // on a boundary counts as the next cell. If another block
                                        // holds that column, step back one, and land the right
                                        // cell there. Example: a 2-cell block with its right edge
                                        // at -100 is partly in column 2 and snaps to columns 1-2.
                                        if(diff.x >= 0)
                                        {
                                            int colRight = BlocksField.GetSingleton(false).GetColForX(GetRightX(), isRed);
                                            if(!BlocksField.GetSingleton(false).IsEmpty(indices[0].Row, colRight))
                                            {
                                                if(!ContainsIndices(indices[0].Row, colRight))
                                                {
                                                    colRight--;
                                                }
                                            }
                                            
                            
                                            MoveToCell(indices[0].Row, colRight - (numberCells - 1));
                                            SetIndicesToColumn(colRight - (numberCells - 1));
                                        }
                                        else
                                        {                                    
                                            // Moving left snaps the left edge to the start of the
                                            // column it lies in, so a left edge of -400 gives
                                            // column 0.
                                            int colLeft = BlocksField.GetSingleton(false).GetColForX(GetLeftX(), isRed);
                            
                                            MoveToCell(indices[0].Row, colLeft);
                                            SetIndicesToColumn(colLeft);
                                        }
                                    }
                                    
                                    if(orientation == BlockOrientation.Vertical)
                                    {
                                        // Moving up snaps the top edge to the row whose range
                                        // contains it, so a top of 200 gives row 1.
                                        if(diff.y >= 0)
                                        {
                                            int rowDown = BlocksField.GetSingleton(false).GetRowForY(GetUpY());
                            
                                            MoveToCell(rowDown, indices[0].Column);
                                            SetIndicesToRow(rowDown);
                                        }
                                        else
                                        {                       
                                            // Top row plus numberCells is the row the block's
                                            // bottom has entered. If another block holds it, step
                                            // back one, and keep the result inside the six rows.
                                            // Example: a 2-cell block with its top at 100 (row 2)
                                            // targets row 4 and ends with its top on row 3.
                                            int rowUp = BlocksField.GetSingleton(false).GetRowForY(GetUpY()) + numberCells;
                                            
                                            if(!BlocksField.GetSingleton(false).IsEmpty(rowUp, indices[0].Column))
                                            {
                                                if(!ContainsIndices(rowUp, indices[0].Column))
                                                {
                                                    rowUp--;  
                                                }                         
                                            }

                                            if(rowUp >= 6)
                                            {
                                                rowUp--;
                                            }
                            
                                            MoveToCell(rowUp - (numberCells - 1), indices[0].Column);
                                            SetIndicesToRow(rowUp - (numberCells - 1));
                                        }

                                    }
                                }

                                return;
                            }
                        }                        
                    }
                }
            }


            // Once the red block's first column index reaches 6, past the board's six columns, the
            // field is marked won. IsWinned keeps OnWinned from firing again.
            if(!BlocksField.GetSingleton(false).IsWinned())
            {
                if(isRed)
                {
                    if(indices[0].Column == 6)
                    {
                        BlocksField.GetSingleton(false).OnWinned();
                    }
                }
            }
    	}

    	/// <summary>
    	/// Returns the live array, so callers see the block's current cells and can change them.
    	/// </summary>
    	public MatrixIndex[] GetIndices()
    	{
    		return indices;
    	}

    	/// <summary>
    	/// Picks a prefab from Resources by orientation and length. Only the 2-cell horizontal
    	/// block has a red variant, and isRed does not affect vertical blocks.
    	/// </summary>
    	public static void CreateBlock(Block.BlockOrientation orient, MatrixIndex[] indices, bool isRed)
        {
        	GameObject blockPrefab = null;

            switch(orient)
            {
            	case Block.BlockOrientation.Horizontal:
            		if(indices.Length == 2 && !isRed)
            		{
            			blockPrefab = (GameObject) Resources.Load("Blocks/hor_2", typeof(GameObject));
            		}
            		else if(indices.Length == 2 && isRed)
            		{
            			blockPrefab = (GameObject) Resources.Load("Blocks/hor_2_red", typeof(GameObject));
            		}
            		else if(indices.Length == 3)
            		{
            			blockPrefab = (GameObject) Resources.Load("Blocks/hor_3", typeof(GameObject));	
            		}

            		break;

            	case Block.BlockOrientation.Vertical:
            		if(indices.Length == 2)
            		{
            			blockPrefab = (GameObject) Resources.Load("Blocks/ver_2", typeof(GameObject));
            		}
            		else if(indices.Length == 3)
            		{
            			blockPrefab = (GameObject) Resources.Load("Blocks/ver_3", typeof(GameObject));	
            		}

            		break;               
            }

            GameObject o = ObjectUtils.CreateGameObject(blockPrefab, 0, 0, 0) as GameObject;            
            // A GUID suffix gives each block a unique name, which the raycast name match in Update
            // depends on.
            o.name += Guid.NewGuid().ToString();
            // Init must come before AddBlock, because AddBlock calls SetRowCol, which reads
            // orientation, length and indices.
            o.GetComponent<Block>().Init(indices.Length, orient, indices, isRed);
            BlocksField.GetSingleton(false).AddBlock(o.GetComponent<Block>());
        }
	}
}
