/*
 * Moves a Moveable along a path's nodes as an action, one segment at a time. Run is polled
 * repeatedly. Its first call sends the object to node 1. Each later call waits until the object
 * stops moving, triggers that node's action list asset if one is set, and then heads for the next
 * node. The nodeIndex field carries progress between these calls and RunToPathItem.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	
	[System.Serializable]
	public class ActionObjectMove : Action
	{
		
		public bool clearExisting;
		public int objectToMoveID;
		public int movePathID;
		public Paths movePath;
		public Moveable objectToMove;
		public float transitionTime;
		public TransformType transformType;
		public MoveMethod moveMethod;
		public AnimationCurve timeCurve = new AnimationCurve (new Keyframe (0f, 0f), new Keyframe (1f, 1f));
		public int objectToMoveParameterID = -1;
		public int movePathParameterID = -1;
		public int transitionTimeParameterID = -1;
		
		private int nodeIndex;
		/// <summary>
		/// The delay Run returns while it is still busy, so that it gets polled again.
		/// </summary>
		private float _defaultPauseTime = 0.02f;


		public ActionObjectMove ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Move along path";
			description = "Moves the Object along a pre-determined path.";
		}
		
		
		override public void AssignValues (List<ActionParameter> parameters)
		{
			objectToMove = AssignFile <Moveable> (parameters, objectToMoveParameterID, objectToMoveID, objectToMove);
			movePath = AssignFile <Paths> (parameters, movePathParameterID, movePathID, movePath);
			transitionTime = AssignFloat (parameters, transitionTimeParameterID, transitionTime);
		}
		
		
		override public float Run ()
		{
			// A path with fewer than two nodes has no segment, so the action ends at once.
			if (movePath.nodes.Count < 2)
			{
				return 0f;
			}
			
			if (!isRunning)
			{
				isRunning = true;
				nodeIndex = 1;
				
				if (objectToMove)
				{
					RunToPathItem (nodeIndex);
					
					if (willWait && transitionTime > 0f)
					{
						return _defaultPauseTime;
					}
				}
			}
			else if (objectToMove)
			{
				if (!objectToMove.IsMoving (transformType))
				{
					if (movePath.nodeCommands [nodeIndex].actionListAsset != null)
					{
						movePath.nodeCommands [nodeIndex].actionListAsset.Interact ();
					}
					
					nodeIndex ++;
					
					if (nodeIndex < movePath.nodes.Count)
					{
						RunToPathItem (nodeIndex);
						return _defaultPauseTime;
					}
					else
					{
						// Past the last node, clearing isRunning lets the next call start over
						// from node 1.
						isRunning = false;
					}
				}
				else
				{
					return _defaultPauseTime;
				}
			}
			
			return 0f;
		}


		private void RunToPathItem (int index)
		{
			Vector3 newPosition = movePath.nodes [nodeIndex];
			float lengthBetween = movePath.GetLengthBetweenNodes (nodeIndex - 1, nodeIndex);
			float totalLength = movePath.GetTotalLength ();
			// Gives each segment a share of transitionTime in proportion to its length. For
			// example, a time of 10 with a segment of 2 on a path of total length 8 gives 10 × 2 /
			// 8 = 2.5.
			float relativeSpeed = transitionTime * (lengthBetween / totalLength);

			objectToMove.Move (newPosition, moveMethod, relativeSpeed, transformType, false, timeCurve, clearExisting);
		}
		
	}

}
