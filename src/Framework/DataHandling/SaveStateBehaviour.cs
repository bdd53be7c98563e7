/*
 * A component that makes its GameObject savable. In Awake it checks that the prefab can be
 * reloaded from Resources and then registers with GameData. SaveData gathers transform, rigidbody
 * and NavMeshAgent state, plus data from every ISavableBehaviour on the object, into one
 * DataCollection. LoadData applies such a collection back.
 */
using System.Linq;
using UnityEngine;

namespace Framework.DataHandling
{
    [System.Serializable]
    [AddComponentMenu("Scripts/Data Handling/SaveStateBehaviour")]
    public class SaveStateBehaviour : MonoBehaviour {
        /// <summary>
        /// Resources path of the prefab; when blank, Awake derives it from the object's name.
        /// </summary>
        public string prefabName;

        DataID dataID;


        protected void Awake()
        {
            if (prefabName.Trim() == string.Empty)
            {
                // Clones get "(Clone)" appended to their name, so those 7 characters are cut, e.g.
                // "Crate(Clone)" becomes "Crate".
                prefabName = this.name.EndsWith("(Clone)") ? this.name.Substring(0, this.name.Length - 7) : this.name;
            }

            // Without a loadable prefab GameData could not recreate the object, so registration is
            // refused with an exception.
            if (Resources.Load(prefabName) != null)
            {
                // The instance ID serves as the save file name and as the ID GameData matches
                // against the header.
                this.dataID = new DataID(prefabName, this.GetInstanceID());

                GameData.Register(this);
            }
            else
            {
                throw new PrefabNotFoundException("SaveStateBehaviour requires a prefab for loading but the prefab '" + prefabName + "' cannot be found in the resources folder.");
            }
        }


        protected void Start()
        {

        }

        
        public DataID GetDataID()
        {
            return this.dataID;
        }


        protected void Update()
        {

        }


        protected void OnDestroy()
        {
            GameData.Deregister(this);
        }


        public DataCollection SaveData()
        {
            /*** Collate savable data ***/

            //Transform Data
            DataCollection dataCollection = new DataCollection();
            // The keys "Transform", "Rigidbody" and "NavMeshAgent" are the ones LoadData reads
            // back.
            dataCollection.Add("Transform", new TransformData(transform));

            //Rigidbody Data
            if (GetComponent<Rigidbody>() != null) 
            {
                dataCollection.Add("Rigidbody", new RigidbodyData(GetComponent<Rigidbody>()));
            }

            //NavMeshAgentData
            var navMeshAgent = GetComponent<NavMeshAgent>();
            if (navMeshAgent != null)
            {
                dataCollection.Add("NavMeshAgent", new NavMeshAgentData(navMeshAgent));
            }

            //Child Savable Behaviour data
            ISavableBehaviour[] savableBehaviours = GetComponents(typeof(ISavableBehaviour)).Cast<ISavableBehaviour>().ToArray();

            // Each merge keeps the first value per key, so existing entries win over later
            // duplicates. If a behaviour also returns "Transform", the value added above stays.
            for (int i = 0; i < savableBehaviours.Length; i++)
            {
                //Clobber any duplicate values from savableBehaviours with the same key here.
                dataCollection = new DataCollection(dataCollection.Concat(savableBehaviours[i].SaveData())
                                                                                 .GroupBy(d => d.Key)
                                                                                 .ToDictionary(d => d.Key,
                                                                                               d => d.First().Value));
            }

            return dataCollection;
        }


        /// <summary>
        /// Every key for a component present now must be in data, or the dictionary lookup throws.
        /// Each behaviour receives the whole collection and reads its own keys.
        /// </summary>
        public void LoadData(DataCollection data)
        {
            /*** Load savable data ***/

            ((TransformData)data["Transform"]).ToTransform(transform);

            if (GetComponent<Rigidbody>() != null)
            {
                ((RigidbodyData)data["Rigidbody"]).ToRigidbody(GetComponent<Rigidbody>());
            }

            var navMeshAgent = GetComponent<NavMeshAgent>();
            if (navMeshAgent != null)
            {
                ((NavMeshAgentData)data["NavMeshAgent"]).ToNavMeshAgent(navMeshAgent);
            }

            ISavableBehaviour[] savableBehaviours = GetComponents(typeof(ISavableBehaviour)).Cast<ISavableBehaviour>().ToArray();

            for (int i = 0; i < savableBehaviours.Length; i++)
            {
                savableBehaviours[i].LoadData(data);
            }
        }
    }
}
