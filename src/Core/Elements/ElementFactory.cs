/*
 * Creates ElementBase subclasses from their class name and rebuilds them from JSON data. The
 * static constructor maps the simple Name of every type extending ElementBase to its Type once;
 * Create instantiates through that map, and Deserialize takes the name from the m_Name field
 * before handing the data to the new element's own Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using VALROVIA.Core;
using TalreLin.Geometry.Json;

namespace TalreLin.Geometry.Core.Elements
{
	//####################################################################################################
	// ElementFactory class
	//__________________________________________________________________________________________________
	public class ElementFactory : IJsonSerializable<ElementBase>
	{
		private static ElementFactory instance;
		public static ElementFactory Instance => instance ?? (instance = new ElementFactory());

		static ElementFactory()
		{
			// ToDictionary throws if two such types share a simple name, even across namespaces.
			idTypeMap = ReflectionUtils.GetAllTypesExtending(AppDomain.CurrentDomain, typeof(ElementBase))
				.ToDictionary(type => type.Name);
		}

		private ElementFactory()
		{
		}

		private static readonly Dictionary<string, Type> idTypeMap;

		public static ElementBase Create(string id)
		{
			// Unknown names throw instead of returning null; Activator.CreateInstance needs a
			// public parameterless constructor on the type.
			if (!ElementFactory.idTypeMap.TryGetValue(id, out var t))
			{
				throw new ArgumentException("Element " + id + " not found");
			}

			var ret = Activator.CreateInstance(t) as ElementBase;
			ret.m_TimeOfCreation = Time.time;

			return ret;
		}

		public ElementBase Deserialize(Dictionary<string, object> data)
		{
			var request = new JsonRequest(data);
			// The name goes straight to Create, so an unrecognized m_Name throws ArgumentException
			// here.
			string type = request.OptionalStringField("m_Name", "");

			ElementBase element = Create(type);
			return element?.Deserialize(data);
		}

		public string Serialize()
		{
			throw new System.NotImplementedException();
		}

		public Dictionary<string, object> GetData()
		{
			throw new System.NotImplementedException();
		}
	} // End of ElementFactory class
	//__________________________________________________________________________________________________

} // End of namespace TalreLin.Geometry.Core.Elements
//####################################################################################################
