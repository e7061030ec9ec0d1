namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// One item of a listing or a catalog: a light copy of a repository object with its
	/// attributes, not bound to a connector.
	/// </summary>
	public class ListingObject
	{
		private bool _isContainer;
		private string _id;
		private string _actualName;
		private string _parentId;
		private AttributeCollection _attributes;
		private string[] _pathCollection;

		public ListingObject(bool isContainer, string id, string actualName, string parentId)
		{
			_isContainer = isContainer;
			_id = id;
			_actualName = actualName;
			_parentId = parentId;
		}

		public string ID
		{
			set { _id = value; }
			get { return _id; }
		}

		public string ParentID
		{
			set { _parentId = value; }
			get { return _parentId; }
		}

		public bool IsContainer
		{
			get { return _isContainer; }
		}

		public string ActualName
		{
			get { return _actualName; }
		}

		public AttributeCollection Attributes
		{
			set { _attributes = value; }
			get { return _attributes; }
		}

		/// <summary>
		/// The names of the folders above the item, for catalogs.
		/// </summary>
		public string[] PathCollection
		{
			get { return _pathCollection; }
		}

		/// <summary>
		/// Sets the folder path and the attributes of a catalog item.
		/// </summary>
		/// <param name="pathCollection"></param>
		/// <param name="attributes"></param>
		public void SetCatalogAttributes(string[] pathCollection, AttributeCollection attributes)
		{
			_pathCollection = pathCollection;
			_attributes = attributes;
		}
	}
}
