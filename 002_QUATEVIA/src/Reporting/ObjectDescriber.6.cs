namespace Reporting {
    using System.Runtime.CompilerServices;
    using System.Text;

    internal partial class ObjectDescriber : object
    {
        /// <summary>
        /// Checks every field of one billing line, reports each invalid field, then returns the
        /// fields joined in a fixed order. A failed check never stops the method, so several errors
        /// can be reported for one value and the line is built whatever was reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DescribeValue(object value)
        {
            bool valid = RTf2W3NM03WfmoWUhjq(INVRxMNtaZlCiCVsxoB(value), StringResources.StringTable.STjqu4mCA(17322));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17370), value, SMhmhXNV3xNrAY4CN1S());
            }

            valid = RTf2W3NM03WfmoWUhjq(lPSHLINKxK6YqKd20AZ(value), StringResources.StringTable.STjqu4mCA(17382));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17430), value, Ufy2NPNLM4ohBhiONoJ());
            }

            valid = RTf2W3NM03WfmoWUhjq(cukWJcNFPjF1y03FPm3(value), Constants.n.JTfqbwEd7);
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17442), value, Bm8WEBNGI03Oay4LZKi());
            }

            valid = RTf2W3NM03WfmoWUhjq(qV0b0xN0Z7CncrSmHCJ(value), StringResources.StringTable.STjqu4mCA(17454));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17512), value, n5mW0WN7sWYZk5FSima());
            }

            // This check takes two fields together, unlike the single-field format checks around
            // it.
            valid = VWjVyUNvXpLH0Hwxfto(qV0b0xN0Z7CncrSmHCJ(value), yObCRRNE2kyJN7EXVyl(value));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17524), value, JqLJtBNPpb0osvyKE45());
            }

            valid = RTf2W3NM03WfmoWUhjq(unRP31N2Zt093N8CWUt(value), StringResources.StringTable.STjqu4mCA(17536));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17554), value, yOe904N4RGZhj43NhO8());
            }

            valid = RTf2W3NM03WfmoWUhjq(VQjNlCNuFXCISjfE7yQ(value), StringResources.StringTable.STjqu4mCA(17566));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17584), value, PQQeDYNTriJo4QCuxCp());
            }
            else if (cf(VQjNlCNuFXCISjfE7yQ(value), StringResources.StringTable.STjqu4mCA(17596)))
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17618), value, saUeIkNrrVR6rHObf1Q());
            }

            // The stay start date goes through a different check from the string fields, and its
            // error uses a value rather than a format message.
            bool dateValid = YBkDuJpla7Z1cM9rZt1(GetRsfhStayStartDate(value));
            if (!dateValid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17630), value, GetErrorValStayStartDate());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhUcdCode(value), StringResources.StringTable.STjqu4mCA(17642));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17660), value, GetErrorFmtUcdCode());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhCoefficient(value), StringResources.StringTable.STjqu4mCA(17672));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17690), value, GetErrorFmtFractionCoefficient());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhUnitPrice(value), StringResources.StringTable.STjqu4mCA(17702));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17720), value, GetErrorFmtPurchaseUnitPrice());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhUnitIndemnityGap(value), StringResources.StringTable.STjqu4mCA(17732));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17750), value, GetErrorFmtUnitIndemnityGap());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhTotalIndemnityGap(value), StringResources.StringTable.STjqu4mCA(17762));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17780), value, GetErrorFmtTotalIndemnityGap());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhQuantity(value), StringResources.StringTable.STjqu4mCA(17792));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17810), value, GetErrorValQuantity());
            }

            valid = RTf2W3NM03WfmoWUhjq(GetRsfhTotalInvoice(value), StringResources.StringTable.STjqu4mCA(17822));
            if (!valid)
            {
                YI0uwiNhk8nhtvUracI(StringResources.StringTable.STjqu4mCA(17840), value, GetErrorFmtTotalInvoice());
            }

            // The output order differs from the check order: the field read at line 109 is written
            // twice and the field read at line 110 also appears again later, so the same value can
            // sit at more than one position. Keep this order when adding or moving fields.
            StringBuilder builder = new StringBuilder();
            Qsbb6dpEFCeGpE9tK4D(builder, cukWJcNFPjF1y03FPm3(value));
            Qsbb6dpEFCeGpE9tK4D(builder, VQjNlCNuFXCISjfE7yQ(value));
            // A fixed text piece from the string table, not a field of the value, sits between the
            // leading fields and the rest.
            Qsbb6dpEFCeGpE9tK4D(builder, StringResources.StringTable.STjqu4mCA(17852));
            Qsbb6dpEFCeGpE9tK4D(builder, INVRxMNtaZlCiCVsxoB(value));
            Qsbb6dpEFCeGpE9tK4D(builder, lPSHLINKxK6YqKd20AZ(value));
            Qsbb6dpEFCeGpE9tK4D(builder, cukWJcNFPjF1y03FPm3(value));
            Qsbb6dpEFCeGpE9tK4D(builder, qV0b0xN0Z7CncrSmHCJ(value));
            Qsbb6dpEFCeGpE9tK4D(builder, yObCRRNE2kyJN7EXVyl(value));
            Qsbb6dpEFCeGpE9tK4D(builder, unRP31N2Zt093N8CWUt(value));
            Qsbb6dpEFCeGpE9tK4D(builder, VQjNlCNuFXCISjfE7yQ(value));
            // The stay start date goes in as two pieces: a substring from index 0 with length 2,
            // then the result of a second helper on the same date. If the date is shorter than 2
            // characters, a standard substring call would throw here, even after the date check
            // above reported an error.
            Qsbb6dpEFCeGpE9tK4D(builder, pK1o3IpvjZ9ZOwA3P2T(GetRsfhStayStartDate(value), 0, 2));
            Qsbb6dpEFCeGpE9tK4D(builder, cOoeIrpPh09rKpQ36bx(GetRsfhStayStartDate(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, GetRsfhUcdCode(value));
            // All numeric fields go through the same helper before they are appended.
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhCoefficient(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhUnitPrice(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhUnitIndemnityGap(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhTotalIndemnityGap(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhQuantity(value)));
            Qsbb6dpEFCeGpE9tK4D(builder, CbfG9mp2kKhKWY1ff6C(GetRsfhTotalInvoice(value)));
            return builder.ToString();
        }
    }
}
