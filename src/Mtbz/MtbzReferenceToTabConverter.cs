/*
 * Loads a dictionary XML file of reference type T into a table whose columns come from the
 * KTableField members of the item type TItem. The XML is deserialized into T and turned into a
 * list by the ToListFunc chosen for T. The list is then copied into the table after the table is
 * cleared. Each step returns a Result, so a failure stops the later steps.
 * CreateAndSaveTableReferenceFromXml adds an overwrite prompt and writes the filled table to a tab
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzReferenceToTabConverter<T, TItem> where T : class, IMtbzReference, new()
		where TItem : class, IMtbzReferenceItem, new()
	{
		private readonly IKZ _kz;

		public MtbzReferenceToTabConverter(IKZ kz)
		{
			_kz = kz;
		}

		public Result<IKTable> CreateTableReferenceFromXml(string xmlFileName)
		{
			var tableManager = _kz.GetService<IKTableManager>();
			var table = new KTableCreatorFromContract<TItem>(tableManager).CreateTable(KTableFlags.ReadState);
			return FillTableReferenceFromXml(table, xmlFileName);
		}

		public Result CreateAndSaveTableReferenceFromXml(string xmlFileName, string tabFileName)
		{
			if (System.IO.File.Exists(tabFileName))
			{
				var reaction = _kz.GetService<IUserInteraction>().AskForAccept(
					UserInteractionEventLevel.Stop,
					$"Табличный файл справочника '{tabFileName}' уже существует. Перезаписать?",
					UserReaction.YesNo);
				// Any answer other than Yes ends with a cancel result and leaves the existing file
				// untouched.
				if (reaction != UserReaction.Yes)
					return Result.Cancel($"Табличный файл справочника '{tabFileName}' уже существует");

				System.IO.File.Delete(tabFileName);
			}

			return CreateTableReferenceFromXml(xmlFileName)
				.OnSuccess(table => { table.SaveTo(tabFileName); });
		}

		public Result<IKTable> FillTableReferenceFromXml(IKTable table, string xmlFileName)
		{
			return LoadReferenceFromFile(xmlFileName, GetReferenceToListConverter())
				.OnSuccess(list => FillReference(table, list));
		}

		public Result<IList<TItem>> LoadReferenceFromFile(
			string fileName, Func<T, IList<TItem>> referenceToListConverter)
		{
			if (!System.IO.File.Exists(fileName))
			{
				return Result.Fail<IList<TItem>>(
					$"Файл {fileName} не найден. Cправочник не может быть прочитан");
			}

			// Only InvalidOperationException becomes a failed result, carrying all nested
			// messages; other exceptions propagate to the caller.
			try
			{
				var reference = GenericSerializer<T>.ReadFile(fileName);
				return Result.Ok(referenceToListConverter(reference));
			}
			catch (InvalidOperationException ex)
			{
				return Result.Fail<IList<TItem>>(ex.AllExceptionMessages());
			}
		}

		internal static Result<IKTable> FillReference(IKTable table, IList<TItem> list)
		{
			// Clearing first makes the table hold exactly the loaded items in list order; an empty
			// list leaves it empty.
			var localList = table.AsListByContract<TItem>();
			localList.Clear();
			list.ForEach(item => localList.Add(item));

			return Result.Ok(table);
		}

		private static Func<T, IList<TItem>> GetReferenceToListConverter()
		{
			if (typeof(T) == typeof(MtbzSubdivisionReference))
			{
				// The cast goes through object because the compiler cannot relate the concrete
				// delegate to Func<T, IList<TItem>>. At run time it succeeds only when TItem is
				// exactly that reference's item type, since IList is invariant. Any T not listed
				// here gets null.
				return (Func<T, IList<TItem>>) (object) MtbzSubdivisionReference.ToListFunc;
			}

			if (typeof(T) == typeof(MtbzStatePositionReference))
			{
				return (Func<T, IList<TItem>>) (object) MtbzStatePositionReference.ToListFunc;
			}

			if (typeof(T) == typeof(MtbzPositionReference))
			{
				return (Func<T, IList<TItem>>) (object) MtbzPositionReference.ToListFunc;
			}

			if (typeof(T) == typeof(MtbzEmployeeReference))
			{
				return (Func<T, IList<TItem>>) (object) MtbzEmployeeReference.ToListFunc;
			}

			if (typeof(T) == typeof(MtbzIndividualReference))
			{
				return (Func<T, IList<TItem>>) (object) MtbzIndividualReference.ToListFunc;
			}

			if (typeof(T) == typeof(MtbzSpecialtyReference))
			{
				return (Func<T, IList<TItem>>) (object) MtbzSpecialtyReference.ToListFunc;
			}

			return null;
		}
	}
}
