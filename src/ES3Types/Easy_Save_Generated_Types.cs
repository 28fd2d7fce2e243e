/*
 * Custom ES3 serializers for three obscured value types, their arrays and PlayerVo. Each obscured
 * value is cast to its plain float, int or string and written under the single property "save"; on
 * load the plain value is read and cast back. Every constructor publishes itself through its
 * static Instance, which the array types read when they are built. On load, PlayerVo's three slot
 * arrays are re-pointed at items in the loaded bag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[ES3PropertiesAttribute("save")]
	public class ES3Type_ObscuredFloat : ES3ObjectType
	{
		/// <summary>
		/// Set only by the constructor, so it is null until an ES3Type_ObscuredFloat has been
		/// built, and after that holds the most recently built one.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3Type_ObscuredFloat() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)){ Instance = this; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The plain value comes from the cast. It is also assigned to the instance's save
			// field, then written under "save" with the float serializer.
			var instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)obj;			var save = instance.save = (float)instance;
			writer.WriteProperty("save", save, ES3Type_float.Instance);
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat();
						// Reads the stored float and casts it to ObscuredFloat; the cast result,
						// not the default built on the line above, is what gets returned.
						instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)reader.Read<System.Single>(ES3Type_float.Instance);
            return instance;
		}
	}

	public class ES3Type_ObscuredFloatArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is whatever ES3Type_ObscuredFloat.Instance holds when this
		/// constructor runs, so it is null unless the element type was constructed first.
		/// </summary>
		public ES3Type_ObscuredFloatArray() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat[]), ES3Type_ObscuredFloat.Instance)
		{
			Instance = this;
		}
	}

	[ES3PropertiesAttribute("save")]
	public class ES3Type_ObscuredInt : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_ObscuredInt() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)){ Instance = this; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)obj;			var save = instance.save = (int)instance;
			writer.WriteProperty("save", save, ES3Type_int.Instance);
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt();
						instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.Read<System.Int32>(ES3Type_int.Instance);
            return instance;
		}
	}

	public class ES3Type_ObscuredIntArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Same ordering rule: ES3Type_ObscuredInt must be built before this, or the element
		/// serializer passed is null.
		/// </summary>
		public ES3Type_ObscuredIntArray() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]), ES3Type_ObscuredInt.Instance)
		{
			Instance = this;
		}
	}

	[ES3PropertiesAttribute("save")]
	public class ES3Type_ObscuredString : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_ObscuredString() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredString)){ Instance = this; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)obj;			var save = instance.save = (string)instance;
			writer.WriteProperty("save", save, ES3Type_string.Instance);
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Unlike the float and int readers, no default instance is built first; the read
			// string is cast directly.
			var instance = (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)reader.Read<System.String>(ES3Type_string.Instance);
            return instance;
		}
	}

	public class ES3Type_ObscuredStringArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_ObscuredStringArray() : base(typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredString[]), ES3Type_ObscuredString.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Writes and reads the player's weapon index, properties, bag, buffs and the three quick slot arrays.
	/// </summary>
	[ES3PropertiesAttribute("selectWeaponIndex", "property", "bagList", "buffVoList", "equipmentList", "useableItemList", "weaponList")]
	public class ES3Type_PlayerVo : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_PlayerVo() : base(typeof(PlayerVo)){ Instance = this; }

		/// <summary>
		/// Writes seven properties. Only selectWeaponIndex names a serializer (int); the rest are
		/// passed without one.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (PlayerVo)obj;
			writer.WriteProperty("selectWeaponIndex", instance.selectWeaponIndex, ES3Type_int.Instance);
			writer.WriteProperty("property", instance.property);
			writer.WriteProperty("bagList", instance.bagList);
			writer.WriteProperty("buffVoList", instance.buffVoList);
			writer.WriteProperty("equipmentList", instance.equipmentList);
			writer.WriteProperty("useableItemList", instance.useableItemList);
			writer.WriteProperty("weaponList", instance.weaponList);
		}

		/// <summary>
		/// Fills an existing PlayerVo from the properties the reader lists, in the order they
		/// appear; a property missing from the save leaves that field unchanged.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (PlayerVo)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "selectWeaponIndex":
						instance.selectWeaponIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "property":
						instance.property = reader.Read<PlayerProperty>();
						break;
					case "bagList":
						instance.bagList = reader.Read<System.Collections.Generic.List<ItemVo>>();
						break;
					case "buffVoList":
						instance.buffVoList = reader.Read<System.Collections.Generic.List<Code.Data.Vo.Player.Buff.BuffVo>>();
						break;
					case "equipmentList":
						instance.equipmentList = reader.Read<ItemVo[]>();
						break;
					case "useableItemList":
						instance.useableItemList = reader.Read<ItemVo[]>();
						break;
					case "weaponList":
						instance.weaponList = reader.Read<ItemVo[]>();
						break;
					default:
						// Unrecognised names are skipped rather than failing, so a save holding
						// extra properties still loads.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Linking must follow the fill, because it needs both the loaded slot arrays and the
		/// loaded bag list.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new PlayerVo();
			ReadObject<T>(reader, instance);
            LinkQuickReference(instance);
            return instance;
		}

        private void LinkQuickReference(PlayerVo _vo)
        {
            // Each array is linked against the same bag list. Any array with a non-null entry also
            // needs bagList to be non-null.
            LinkQuickReferenceItemVoWithBag(ref _vo.equipmentList, _vo.bagList);
            LinkQuickReferenceItemVoWithBag(ref _vo.useableItemList, _vo.bagList);
            LinkQuickReferenceItemVoWithBag(ref _vo.weaponList, _vo.bagList);
        }

        /// <summary>
        /// After loading, the slot entries are separate objects. Each one is replaced by the
        /// worn bag item with the same metaID, so slot and bag share one instance. A slot becomes
        /// null if no worn bag item matches. The array must not be null.
        /// </summary>
        private void LinkQuickReferenceItemVoWithBag(ref ItemVo[] _targetArray, List<ItemVo> _bagList)
        {
            for (int i = 0; i < _targetArray.Length; i++)
            {
                ItemVo _vo = _targetArray[i];
                if (_vo != null)
                {
                    // Find returns the first worn bag entry with that metaID, or null. Example:
                    // slots [A(metaID m), null, B(metaID n)], with a worn bag item of metaID m and
                    // none of n, become [bag's m item, null, null].
                    _targetArray[i] = _bagList.Find(x => x.metaID == _vo.metaID && x.isWear);
                }
            }
        }
	}

	public class ES3Type_PlayerVoArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_PlayerVoArray() : base(typeof(PlayerVo[]), ES3Type_PlayerVo.Instance)
		{
			Instance = this;
		}
	}
}
