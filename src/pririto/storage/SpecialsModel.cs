/*
 * Keeps special offers under the specials key. update stores the new data there, creating the
 * dictionary if needed, and sets or adds the version entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class SpecialsModel : DefaultModel
	{
		public SpecialsModel() : base() {}
		
		public SpecialsModel(IDictionary data) : base(data)
		{
			this.mainDataSource = data;
		}
		
		public override void update (System.Collections.IDictionary data, int version)
		{
			if(this.mainDataSource == null)
			{
				this.mainDataSource = new Dictionary<string, object>();
			}
			this.mainDataSource["specials"] = data;
			if(!this.mainDataSource.Contains("version"))
				this.mainDataSource.Add("version", version);
			else
				this.mainDataSource["version"] = version;
		}
	}
}
