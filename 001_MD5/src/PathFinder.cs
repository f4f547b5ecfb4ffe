/*
 * A* search over grid cells keyed by "column,cell" strings. Callers Add one element per cell and
 * then call Run, which returns the end element with its Parent chain filled in, or null. Moves go
 * to the next or previous column with a row offset of -1, 0 or +1, never straight along a column,
 * and cost their Euclidean length (1 or about 1.414). Run empties all state before returning, so
 * each search needs a fresh round of Add calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathFinder {

	private string _startId = null;
	private string _endId = null;
	
	private IDictionary<string, PathFinderElement> _dic = new Dictionary<string, PathFinderElement>();
	public IList<PathFinderElement> _openList = new List<PathFinderElement>(); 
	public IList<PathFinderElement> _closedList = new List<PathFinderElement>(); 

	public PathFinder() { }
	
	/// <summary>
	/// Ids must be unique within a run, because a repeated id makes Dictionary.Add throw. An
	/// element flagged as both start and end is recorded only as the start.
	/// </summary>
	public void Add(PathFinderElement pathFinderElement) {
		if (pathFinderElement.IsStart) {
			_startId = pathFinderElement.Id;
		}
		else if (pathFinderElement.IsEnd) {
			_endId = pathFinderElement.Id;
		}
		_dic.Add(pathFinderElement.Id, pathFinderElement);			
	}
	
	public PathFinderElement Run()
	{
		_openList.Add(_dic[_startId]);
		
		do {
			float minF = float.MaxValue;
			// Takes the open element with the lowest F; when F values tie, the first one found
			// wins.
			PathFinderElement v = _openList[0];
			foreach(PathFinderElement pathFinderElement in _openList)
				if (pathFinderElement.F < minF) {
					minF = pathFinderElement.F;
					v = pathFinderElement;
				}

			_openList.Remove(v);
			_closedList.Add(v);
			
			for (int i = -1; i <= 1; i++) {
				for (int j = -1; j <= 1; j++) {
					if (i == 0)
						continue;
					
					string s = (v.X+i)+","+(v.Y+j);
					if (_dic.ContainsKey(s)) {
						PathFinderElement pathFinderElement = _dic[s];
						// Blocked cells are skipped unless they are marked NonBlock.
						if ((pathFinderElement.IsBlocked && !pathFinderElement.NonBlock) 
							|| _closedList.Contains(pathFinderElement)) {
                            continue;
						}
						
						if (_openList.Contains(pathFinderElement) == false) {
							_openList.Add(pathFinderElement);
							pathFinderElement.Parent = v;
							// G adds up step distances from the start, while H is the
							// straight-line distance to the end.
							pathFinderElement.G = v.G + (Mathf.Sqrt(Mathf.Pow(v.X - pathFinderElement.X, 2) + Mathf.Pow(v.Y - pathFinderElement.Y, 2)));
							
							if (_endId == null) {
								Clear();
								return null;
							}
							
							PathFinderElement endPfe = _dic[_endId];
							pathFinderElement.H = Mathf.Sqrt(Mathf.Pow(endPfe.X - pathFinderElement.X, 2) + Mathf.Pow(endPfe.Y - pathFinderElement.Y, 2));
						}
						else {
							// A neighbour that is already open gets v as its new parent when
							// reaching it through v is cheaper.
							float newG = v.G + (Mathf.Sqrt(Mathf.Pow(v.X - pathFinderElement.X, 2) + Mathf.Pow(v.Y - pathFinderElement.Y, 2)));
							if (newG < pathFinderElement.G) {
								pathFinderElement.G = newG;
								pathFinderElement.Parent= v;
							}
						}
					}
				}
			}
		}
		while (_openList.Count > 0 && !_closedList.Contains(_dic[_endId]));
		
		if (!_closedList.Contains(_dic[_endId])) {
			Clear();
			return null;
		}
		
		PathFinderElement pFinderElement = _dic[_endId];
		Clear();
		return pFinderElement;
	}
	
	private void Clear() {
		_dic.Clear();
		_openList.Clear();
		_closedList.Clear();
	}
}

/// <summary>
/// One search node; Id must use the "x,y" format that Run builds when it looks up neighbours.
/// </summary>
public class PathFinderElement {
	
	public PathFinderElement(int x, int y, bool isStart, bool isEnd, bool isBlocked, Cell cell, bool nonBlock) {
		Id = x + "," + y;
		X = x;
		Y = y;
		IsStart = isStart;
		IsEnd = isEnd;
		IsBlocked = isBlocked;
		Cell = cell;
		NonBlock = nonBlock;
	}
	
	public float H {
		get;
		set;
	}
	
	public float G {
		get;
		set;
	}
	
	public float F {
		get {
			return H + G;
		}
	}

	public string Id { 
		get;
		private set;
	}
	
	public int X {
		get;
		private set;
	}
	
	public int Y {
		get;
		private set;
	}
	
	public bool IsStart {
		get;
		private set;
	}
	
	public bool IsEnd {
		get;
		private set;
	}
	
	public bool IsBlocked {
		get;
		private set;
	}
	
	public bool NonBlock {
		get;
		private set;
	}
	
	public PathFinderElement Parent {
		get;
		set;
	}
	
	public Cell Cell {
		get;
		private set;
	}
}
