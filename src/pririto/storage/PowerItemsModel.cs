using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	/**
     * The Powerups are most accessed thru this model
	 **/
	public class PowerItemsModel : DefaultModel
	{
		public PowerItemsModel() : base() 
        {

		}

        public PowerItemsModel(IDictionary data): base(data) {}

        //Retrieve a list of item types available in the model
        public List<string> getTypes()
        {
            List<string> types = new List<string>();
            foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)mainDataSource)
            {
                if (pair.Key != "version")
                    types.Add(pair.Key);
            }
            return types;
        }

        //Retrieve a specific powerup powerupdefinition
        public JsonDictionary GetPowerupDefinition(string powerupId)
        {
            if (mainDataSource.Contains(powerupId))
                return new JsonDictionary(mainDataSource[powerupId] as IDictionary);
            return null;
        }

        //Retrieve all powerup definitions in the model
        public List<JsonDictionary> GetAll()
        {
            List<JsonDictionary> powerups = new List<JsonDictionary>();
            foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)mainDataSource)
            {
                if (pair.Key != "version")
                    powerups.Add(new JsonDictionary(pair.Value as IDictionary));
            }
            return powerups;
        }

        //Retrieve a random sampling of powerup definitions
        public IList getSample(int count)
        {
            List<string> sampling = new List<string>();
            int steps = 0;
            if (mainDataSource.Keys.Count > 1)
            {
                while (steps < count)
                {
                    //Loop thru the model until the desired count it met
                    foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)mainDataSource)
                    {
                        if (pair.Key == "version")
                            continue;

                        int chance = UnityEngine.Random.Range(0, 10);
                        if (chance > 5 && steps < count)
                        {
                            sampling.Add(pair.Key);
                            steps++;
                        }
                    }
                }
            }
            return sampling;
        }
	}
}
