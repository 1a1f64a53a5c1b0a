/*
 * Draws the maze image for the current level. While the player drags, it samples the maze pixel
 * under the mouse, and any colour other than the level's path colour ends the game through
 * MMZButtonManager. The static mLevel and mazeRect are shared with MMZPlayerManager and
 * MMZWinScore.
 */
using UnityEngine;

public class MMZMazeManager : MonoBehaviour 
{
		public static int mLevel = 1;
		public Texture2D image1;
		public Texture2D image2;
		public Texture2D image3;
		Color mColour;
		/// <summary>
		/// Path colour for level 1; every other level uses white as its path colour.
		/// </summary>
		Color mBaseColor = new Color(0.88235295f,0.70980394f,0.39607844f,1);
		public static Rect mazeRect = new Rect();

		void OnGUI()
		{
				if(!MMZButtonManager.btnManager.gameScene.activeSelf || MMZPlayerManager.mPlayerManager.mWin)
				{
						return;
				}
				Texture2D maze = image1;
				if(mLevel == 1)
				{
					maze = image1;
				}
				else
				{
						maze = image2;
				}
				setMazeRect();
				GUI.DrawTexture(mazeRect,maze);
				if(MMZPlayerManager.mPlayerManager.mDragging == true && Event.current.type == EventType.MouseDrag && !MMZPlayerManager.mPlayerManager.mWin)
				{
						Vector2 hitpoint = Event.current.mousePosition;

						// Shifts the mouse up by a sixth of the screen height, the same offset
						// MMZPlayerManager applies when it places the marker.
						hitpoint.y -= Screen.height/6;
						if (hitpoint.x < mazeRect.x || hitpoint.x >= mazeRect.xMax)
								return;
						if (hitpoint.y < mazeRect.y || hitpoint.y >= mazeRect.yMax)
								return;
						float xnormal = (hitpoint.x - mazeRect.x)/mazeRect.width;
						// GUI y grows downward while texture v grows upward, so the y fraction is
						// flipped; a point on the top edge samples v = 1.
						float ynormal = 1-((hitpoint.y - mazeRect.y) / mazeRect.height);
						mColour = maze.GetPixelBilinear(xnormal, ynormal);
						Color pathColor = Color.white;
						if(mLevel == 1)
						{
							pathColor = mBaseColor;
						}
						// Colours are compared exactly, so a blended pixel at a path edge also
						// counts as leaving the path.
						if(mColour != pathColor)
						{
								MMZButtonManager.btnManager.gameOverClicked();
						}
				}
		}

	public static void setMazeRect()
	{
			// x is scaled from screen height, while y, width and height are scaled from screen
			// width. At 960x600 this gives x 240, y 40 and a 480 by 480 rect.
			mazeRect.x = (Screen.height * 240)/600;
			mazeRect.y =(Screen.width * 40)/960;
			mazeRect.width =(Screen.width*480)/960;
			mazeRect.height = (Screen.width * 480) / 960;
	}
}
