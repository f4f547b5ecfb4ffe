/*
 * A collection of columns keyed by signed index that tracks the lowest and highest index ever
 * added. Enumeration yields the dictionary's values, which are not sorted by index.
 */
using System.Collections.Generic;
using System.Collections;

public class Columns : IEnumerable<Column> {
	
	private IDictionary<int, Column> _columns = new Dictionary<int, Column>();
	
	/// <summary>
	/// Starting at the extremes lets the first AddColumn set both bounds. The bounds only ever
	/// widen, and adding an index that already exists replaces that column.
	/// </summary>
	public Columns() {
		LeftIndex = int.MaxValue;
		RightIndex = int.MinValue;
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return _columns.Values.GetEnumerator();
	}
	
	public int LeftIndex {
		get;
		private set;
	}

	public int RightIndex {
		get;
		private set;
	}
	
	public void AddColumn(int index, Column column) {
		if (index < LeftIndex)
			LeftIndex = index;
		if (index > RightIndex)
			RightIndex = index;
		
		_columns[index] = column;
	}

	public Column this[int index] {
		get {
			return _columns[index];
		}
	}

	public int Count {
		get {
			return _columns.Count;
		}
	}
	
	public IEnumerator<Column> GetEnumerator() {
		return _columns.Values.GetEnumerator();
	}
}
