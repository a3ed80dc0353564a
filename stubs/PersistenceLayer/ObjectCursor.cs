// Part of the PersistenceLayer stand-in: the entities a RetrieveCriteria found, one after another.
using System.Collections.Generic;

namespace PersistenceLayer
{
	public class ObjectCursor
	{
		private List<EntityObject> objects;
		private int position;

		internal ObjectCursor(List<EntityObject> objects)
		{
			this.objects = objects;
		}

		public int Count
		{
			get { return objects.Count; }
		}

		public bool HasObject()
		{
			return position < objects.Count;
		}

		public EntityObject NextObject()
		{
			return objects[position++];
		}
	}
}
