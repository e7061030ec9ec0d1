namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// This class defines the interface for a jobfactory that will create repository objects.
	/// It is the job factory (sic) that will switch between the connectors that serve the objects.
	/// </summary>
	public abstract class RepositoryObjectFactory
	{
		/// <summary>
		/// This abstract method creates the appropriate object type given the object id. The object that
		/// is created by this method will be created based on the connector that it is associated with,
		/// for example.
		/// </summary>
		/// <param name="objectId">
		/// The parameter object id is simply used to specify which type of object is needed. Internally,
		/// this class will create an object to look up and from the objectId will determine what type of
		/// object needs to be created.
		/// </param>
		/// <returns>
		/// The return value is a repository object of the correct type. The correct type is determined by
		/// by the query on the objectid.
		/// </returns>
		public abstract RepositoryObject CreateObject(string objectId);

		/// <summary>
		/// This method will create an object of a certain type. For example, if the callee will pass in
		/// the eContent type as a param, this method will create the correct object the class model.
		/// </summary>
		/// <param name="type">
		/// An object of type Type which will identify the type of object to create. This factory call
		/// will then determine how to create that object by looking it up in the relevant locations.
		/// </param>
		/// <returns>
		/// The object type that is returned is the object that is created.
		/// </returns>
		public abstract RepositoryObject CreateObject(System.Type type);

		/// <summary>
		/// Protected constructor for this class
		/// </summary>
		protected RepositoryObjectFactory(){}
	}
}
