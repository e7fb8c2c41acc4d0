/*
 * Checks one item's fields against entries from StringTable and against each other, then builds a
 * fixed-order text record from the same fields. Describe4 reads every field through a GetFieldNN
 * getter. Each failed check goes to ReportAnomaly with a table key, the item and a MessageNN text,
 * and checking continues. Nothing reported changes the result, so the record is built and returned
 * even when anomalies were raised.
 */
using StringResources;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Reporting
{
    internal partial class ObjectDescriber
    {
		/// <summary>
		/// NoInlining keeps Describe4 as its own frame in stack traces rather than folded into a
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Describe4(object item)
		{
			// Locals are declared up front; the DateTime ones are only assigned inside branches
			// where IsDate has already accepted the source field.
			bool ok;
			bool field16IsDate;
			bool field18IsDate;
			bool field19IsDate;
			bool bothDatesValid;
			DateTime field16Date;
			DateTime field18Date;
			DateTime startDate;
			DateTime endDate;
			StringBuilder stringBuilder;

			// This is the basic pattern used throughout: compare a field with a StringTable entry
			// and report on mismatch.
			ok = AreEqual(GetField03(item), StringTable.GetString(13128));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13176), item, Message01());
			}

			ok = AreEqual(GetField04(item), StringTable.GetString(13188));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13236), item, Message02());
			}

			ok = AreEqual(GetField05(item), StringTable.GetString(13248));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13264), item, Message03());
			}

			// Field01 is compared with Constants.Defaults.ReferenceCode rather than a table entry.
			ok = AreEqual(GetField01(item), Constants.Defaults.ReferenceCode);
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13276), item, Message04());
			}

			ok = AreEqual(GetField06(item), StringTable.GetString(13288));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13306), item, Message05());
			}

			ok = AreEqual(GetField07(item), StringTable.GetString(13318));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13376), item, Message06());
			}

			// This cross-field check runs whether or not Field07 passed its own check above.
			ok = AreConsistent(GetField07(item), GetField08(item));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13388), item, Message07());
			}

			ok = AreEqual(GetField09(item), StringTable.GetString(13400));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13418), item, Message08());
			}

			// When Field02 passes, it gets a second check with CheckValue; only a failure of the
			// first check reports Message09.
			ok = AreEqual(GetField02(item), StringTable.GetString(13430));
			if (ok)
			{
				if (CheckValue(GetField02(item), StringTable.GetString(13460)))
				{
					ReportAnomaly(StringTable.GetString(13482), item, Message10());
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(13448), item, Message09());
			}

			ok = AreEqual(GetField10(item), StringTable.GetString(13494));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13516), item, Message11());
			}

			ok = AreEqual(GetField11(item), StringTable.GetString(13528));
			// A failed Field11 check is reported only if CheckCode also holds for Field14;
			// otherwise the failure stays silent.
			if (!ok && CheckCode(GetField14(item), StringTable.GetString(13568)))
			{
				ReportAnomaly(StringTable.GetString(13574), item, Message12());
			}

			// The three conditions short-circuit left to right, so CheckCode on Field11 runs only
			// after CheckValue on Field14 succeeds.
			if (CheckValue(GetField14(item), StringTable.GetString(13586))
				&& CheckCode(GetField11(item), StringTable.GetString(13592))
				&& CheckCode(GetField11(item), StringTable.GetString(13598)))
			{
				ReportAnomaly(StringTable.GetString(13606), item, Message13());
			}

			ok = AreEqual(GetField12(item), StringTable.GetString(13618));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13672), item, Message14());
			}

			ok = AreEqual(GetField13(item), StringTable.GetString(13684));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13704), item, Message15());
			}

			ok = AreEqual(GetField14(item), StringTable.GetString(13716));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13730), item, Message16());
			}

			ok = AreEqual(GetField15(item), StringTable.GetString(13742));
			// This follows the same gating as Field11, again keyed on Field14.
			if (!ok && CheckCode(GetField14(item), StringTable.GetString(13896)))
			{
				ReportAnomaly(StringTable.GetString(13902), item, Message17());
			}

			if (CheckValue(GetField14(item), StringTable.GetString(13914))
				&& CheckCode(GetField15(item), StringTable.GetString(13920))
				&& CheckCode(GetField15(item), StringTable.GetString(13926)))
			{
				ReportAnomaly(StringTable.GetString(13934), item, Message18());
			}

			// The result is kept so the Field18 branch can parse Field16 only when it is a valid
			// date.
			field16IsDate = IsDate(GetField16(item));
			if (!field16IsDate)
			{
				ReportAnomaly(StringTable.GetString(13946), item, Message19());
			}

			ok = AreEqual(GetField17(item), StringTable.GetString(13958));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(13976), item, Message20());
			}

			// Field18 feeds two comparisons below, and both need Field16 to be a date as well; if
			// Field18 itself is not a date, only the report in the else branch is made.
			field18IsDate = IsDate(GetField18(item));
			if (field18IsDate)
			{
				if (field16IsDate)
				{
					field16Date = ParseDate(GetField16(item));
					field18Date = ParseDate(GetField18(item));
					if (CheckDates(field16Date, field18Date))
					{
						ReportAnomaly(StringTable.GetString(14000), item, Message22());
					}
					// This reports a gap of 120 or more years. For example, Field16 in 1900 and
					// Field18 in 2025 give 125, which is reported, while 1950 and 2025 give 75,
					// which is not.
					if (field16Date.Year < field18Date.Year && field18Date.Year - field16Date.Year >= 120)
					{
						ReportAnomaly(StringTable.GetString(14012), item, Message21());
					}
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(13988), item, Message21());
			}

			field19IsDate = IsDate(GetField19(item));
			bothDatesValid = field18IsDate && field19IsDate;
			// If the CheckCode test holds but Field19 is no date, that is reported and the
			// date-order check is skipped. If the test fails and Field19 is no date, nothing is
			// reported.
			if (CheckCode(GetField19(item), StringTable.GetString(14024)) && !field19IsDate)
			{
				ReportAnomaly(StringTable.GetString(14044), item, Message23());
			}
			else if (bothDatesValid)
			{
				// Both parses are reached only when IsDate accepted Field18 and Field19.
				startDate = ParseDate(GetField18(item));
				endDate = ParseDate(GetField19(item));
				if (CheckDates(startDate, endDate))
				{
					ReportAnomaly(StringTable.GetString(14056), item, Message24());
				}
			}

			ok = AreEqual(GetField20(item), StringTable.GetString(14068));
			if (ok)
			{
				// A Field20 that passes is still reported if Field14 matches its entry and Field20
				// has non-zero length. The same pattern repeats for Field21, Field22, Field23 and
				// Field27.
				if (AreEqual(GetField14(item), StringTable.GetString(14098)) && GetLength(GetField20(item)) != 0)
				{
					ReportAnomaly(StringTable.GetString(14116), item, Message26());
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(14086), item, Message25());
			}

			// This is the same two-stage check as Field20, written as an else-if.
			ok = AreEqual(GetField21(item), StringTable.GetString(14128));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14146), item, Message27());
			}
			else if (AreEqual(GetField14(item), StringTable.GetString(14158)) && GetLength(GetField21(item)) != 0)
			{
				ReportAnomaly(StringTable.GetString(14176), item, Message28());
			}

			ok = AreEqual(GetField22(item), StringTable.GetString(14188));
			if (ok)
			{
				if (AreEqual(GetField14(item), StringTable.GetString(14218)) && GetLength(GetField22(item)) != 0)
				{
					ReportAnomaly(StringTable.GetString(14236), item, Message30());
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(14206), item, Message29());
			}

			ok = AreEqual(GetField23(item), StringTable.GetString(14248));
			if (ok)
			{
				if (AreEqual(GetField14(item), StringTable.GetString(14278)) && GetLength(GetField23(item)) != 0)
				{
					ReportAnomaly(StringTable.GetString(14296), item, Message32());
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(14266), item, Message31());
			}

			ok = AreEqual(GetField24(item), StringTable.GetString(14308));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14326), item, Message33());
			}

			ok = AreEqual(GetField25(item), StringTable.GetString(14338));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14356), item, Message34());
			}

			ok = AreEqual(GetField26(item), StringTable.GetString(14368));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14386), item, Message35());
			}

			ok = AreEqual(GetField27(item), StringTable.GetString(14398));
			if (ok)
			{
				if (AreEqual(GetField14(item), StringTable.GetString(14428)) && GetLength(GetField27(item)) != 0)
				{
					ReportAnomaly(StringTable.GetString(14446), item, Message37());
				}
			}
			else
			{
				ReportAnomaly(StringTable.GetString(14416), item, Message36());
			}

			ok = AreEqual(GetField28(item), StringTable.GetString(14458));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14478), item, Message38());
			}

			ok = AreEqual(GetField29(item), StringTable.GetString(14490));
			if (!ok)
			{
				ReportAnomaly(StringTable.GetString(14522), item, Message39());
			}

			// The record is assembled in a fixed order, so changing the order of these Append
			// calls changes the output layout.
			stringBuilder = new StringBuilder();
			// Field01 is appended here and again after Field05; Field02 is appended here and again
			// after Field09.
			Append(stringBuilder, GetField01(item));
			Append(stringBuilder, GetField02(item));
			Append(stringBuilder, StringTable.GetString(14534));
			Append(stringBuilder, GetField03(item));
			Append(stringBuilder, GetField04(item));
			Append(stringBuilder, GetField05(item));
			Append(stringBuilder, GetField01(item));
			Append(stringBuilder, GetField06(item));
			Append(stringBuilder, GetField07(item));
			Append(stringBuilder, GetField08(item));
			Append(stringBuilder, GetField09(item));
			Append(stringBuilder, GetField02(item));
			Append(stringBuilder, GetField10(item));
			Append(stringBuilder, GetField11(item));
			Append(stringBuilder, GetField12(item));
			Append(stringBuilder, GetField13(item));
			Append(stringBuilder, GetField14(item));
			Append(stringBuilder, GetField15(item));
			Append(stringBuilder, GetField16(item));
			Append(stringBuilder, GetField17(item));
			// Field18 and Field19 are each appended in two pieces: TakePart of the field with 0
			// and 2, then FormatDatePart of the whole field.
			Append(stringBuilder, TakePart(GetField18(item), 0, 2));
			Append(stringBuilder, FormatDatePart(GetField18(item)));
			Append(stringBuilder, TakePart(GetField19(item), 0, 2));
			Append(stringBuilder, FormatDatePart(GetField19(item)));
			// Fields 20 to 27 go through FormatField, while Field28 and Field29 are appended
			// unchanged.
			Append(stringBuilder, FormatField(GetField20(item)));
			Append(stringBuilder, FormatField(GetField21(item)));
			Append(stringBuilder, FormatField(GetField22(item)));
			Append(stringBuilder, FormatField(GetField23(item)));
			Append(stringBuilder, FormatField(GetField24(item)));
			Append(stringBuilder, FormatField(GetField25(item)));
			Append(stringBuilder, FormatField(GetField26(item)));
			Append(stringBuilder, FormatField(GetField27(item)));
			Append(stringBuilder, GetField28(item));
			Append(stringBuilder, GetField29(item));
			// The record ends with the output of Pad called with an empty string, 9 and a space.
			Append(stringBuilder, Pad("", 9, ' '));
			return stringBuilder.ToString();
		}
	}
}
