// Stand-in for what the native dataset core computes (level conversion, peak and next-peak
// search, n-dB-down, limit checks, channel table rules); that library is not in the repository.
// Everything is computed from the dataset's data.
using System;
using Osl.SA;
using Sys.SA;

namespace NativeCore
{
    /// <summary>Level conversion between UnitsEnum units (numbers as UnitsEnum). Voltages and powers
    /// are related by the impedance; field strengths by a plane wave in free space (H = E / Z0,
    /// B = E / c), where dBpW gives the power density, in dB(pW/m2).</summary>
    public static class Levels
    {
        public const int dBm = 1, dBmV = 2, dBuV = 3, dB = 4, Volt = 5, Watt = 7, dBuVPerMeter = 8, dBuAPerMeter = 9,
            VoltPerMeter = 10, WattPerSquaredMeter = 11, dBuW = 38, dBV = 39, LinearW = 43, dBpW = 49, dBpT = 50,
            MicroVoltPerMeter = 51, MilliVoltPerMeter = 52, MicroVolt = 53, MilliVolt = 54;
        const double Z0 = 376.730313668, C = 299792458;

        /// <summary>Converts a level; voltages and powers are related by the impedance (ohm).</summary>
        public static double Convert(double value, int from, int to, double impedance)
        {
            if (from == to) return value;
            double e;
            if (Field(value, from, out e)) return FromField(e, to);
            if (impedance <= 0) throw new ArgumentOutOfRangeException(nameof(impedance));
            double watt;
            switch (from)
            {
                case dBm: watt = Math.Pow(10, value / 10) / 1000; break;
                case dBuW: watt = Math.Pow(10, value / 10) * 1e-6; break;
                case dBpW: watt = Math.Pow(10, value / 10) * 1e-12; break;
                case Watt: case LinearW: watt = value; break;
                case Volt: watt = value * value / impedance; break;
                case MilliVolt: watt = Sq(value * 1e-3) / impedance; break;
                case MicroVolt: watt = Sq(value * 1e-6) / impedance; break;
                case dBV: watt = Sq(Math.Pow(10, value / 20)) / impedance; break;
                case dBmV: watt = Sq(Math.Pow(10, value / 20) * 1e-3) / impedance; break;
                case dBuV: watt = Sq(Math.Pow(10, value / 20) * 1e-6) / impedance; break;
                default: throw new NotSupportedException("level unit " + from);
            }
            double volt = Math.Sqrt(watt * impedance);
            switch (to)
            {
                case dBm: return 10 * Math.Log10(watt * 1000);
                case dBuW: return 10 * Math.Log10(watt * 1e6);
                case dBpW: return 10 * Math.Log10(watt * 1e12);
                case Watt: case LinearW: return watt;
                case Volt: return volt;
                case MilliVolt: return volt * 1e3;
                case MicroVolt: return volt * 1e6;
                case dBV: return 20 * Math.Log10(volt);
                case dBmV: return 20 * Math.Log10(volt / 1e-3);
                case dBuV: return 20 * Math.Log10(volt / 1e-6);
                default: throw new NotSupportedException("level unit " + to);
            }
        }

        /// <summary>The electric field strength (V/m) of a level in a field unit; false for the
        /// other units.</summary>
        static bool Field(double value, int unit, out double e)
        {
            switch (unit)
            {
                case VoltPerMeter: e = value; return true;
                case MilliVoltPerMeter: e = value * 1e-3; return true;
                case MicroVoltPerMeter: e = value * 1e-6; return true;
                case dBuVPerMeter: e = Math.Pow(10, value / 20) * 1e-6; return true;
                case dBuAPerMeter: e = Math.Pow(10, value / 20) * 1e-6 * Z0; return true;
                case dBpT: e = Math.Pow(10, value / 20) * 1e-12 * C; return true;
                case WattPerSquaredMeter: e = Math.Sqrt(value * Z0); return true;
                default: e = double.NaN; return false;
            }
        }

        static double FromField(double e, int to)
        {
            switch (to)
            {
                case VoltPerMeter: return e;
                case MilliVoltPerMeter: return e * 1e3;
                case MicroVoltPerMeter: return e * 1e6;
                case dBuVPerMeter: return 20 * Math.Log10(e / 1e-6);
                case dBuAPerMeter: return 20 * Math.Log10(e / Z0 / 1e-6);
                case dBpT: return 20 * Math.Log10(e / C / 1e-12);
                case WattPerSquaredMeter: return e * e / Z0;
                case dBpW: return 10 * Math.Log10(e * e / Z0 * 1e12);
                default: throw new NotSupportedException("level unit " + to);
            }
        }

        static double Sq(double v) { return v * v; }
    }

    /// <summary>Marker searches on a trace of a spectrum analyser dataset.</summary>
    public static unsafe class Peaks
    {
        static FsmSpectrumDOB* TraceOf(SaDataset* ds, Osl.TraceId.Type t) { return ds->refTrace(t); }
        static SaMarkerSettings* MarkersOf(SaDataset* ds) { return ds->refSetup()->refMarkerSettings(); }

        /// <summary>Indices of the local maxima of a trace, highest first.</summary>
        public static int[] LocalPeaks(FsmSpectrumDOB* tr)
        {
            var list = new System.Collections.Generic.List<int>();
            var y = new double[tr->Count];
            for (int i = 0; i < y.Length; i++) y[i] = tr->Y[i];
            for (int i = 0; i < y.Length; i++)
                if ((i == 0 || y[i - 1] < y[i]) && (i == y.Length - 1 || y[i + 1] <= y[i])) list.Add(i);
            list.Sort((a, b) => b == a ? 0 : y[b] != y[a] ? y[b].CompareTo(y[a]) : a.CompareTo(b));
            return list.ToArray();
        }

        static bool Place(SaDataset* ds, uint marker, Osl.TraceId.Type t, int index)
        {
            if (marker >= Markers.Count || index < 0) return false;
            FsmSpectrumDOB* tr = TraceOf(ds, t);
            SaMarkerSettings* m = MarkersOf(ds);
            NativeCore.Option* pos = m->refMarkerPosition(marker);
            pos->OpMode = index;
            pos->Value = tr->X(index);
            m->refMarkerLevel(marker)->Value = tr->Y[index];
            NativeCore.Mem.Slot(m, Markers.Enabled + (int)marker)->OpMode = 1;
            Dirty.Mark(m);
            return true;
        }

        public static bool ToPeak(SaDataset* ds, uint marker, Osl.TraceId.Type t)
        {
            int[] peaks = LocalPeaks(TraceOf(ds, t));
            return peaks.Length > 0 && Place(ds, marker, t, peaks[0]);
        }

        public static bool ToMinimum(SaDataset* ds, uint marker, Osl.TraceId.Type t)
        {
            FsmSpectrumDOB* tr = TraceOf(ds, t);
            int best = 0;
            for (int i = 1; i < tr->Count; i++) if (tr->Y[i] < tr->Y[best]) best = i;
            return Place(ds, marker, t, best);
        }

        /// <summary>The highest local peak below the level at the marker's point.</summary>
        static int NextPeak(SaDataset* ds, uint marker, Osl.TraceId.Type t)
        {
            if (marker >= Markers.Count) return -1;
            FsmSpectrumDOB* tr = TraceOf(ds, t);
            int at = MarkersOf(ds)->refMarkerPosition(marker)->OpMode;
            foreach (int i in LocalPeaks(tr))
                if (tr->Y[i] < tr->Y[at]) return i;
            return -1;
        }

        public static bool MoveToNextPeak(SaDataset* ds, uint marker, Osl.TraceId.Type t)
        {
            return Place(ds, marker, t, NextPeak(ds, marker, t));
        }

        /// <summary>Puts the first marker not in use on the next peak below marker i.</summary>
        public static bool NewToNextPeak(SaDataset* ds, uint marker, Osl.TraceId.Type t)
        {
            SaMarkerSettings* m = MarkersOf(ds);
            for (uint n = 0; n < Markers.Count; n++)
                if (m->refMarkerEnabled(n) == global::Nested_Instr_Gen.OffOnType.Off)
                    return Place(ds, n, t, NextPeak(ds, marker, t));
            return false;
        }

        /// <summary>Puts the markers on the highest peaks, one each, highest first.</summary>
        public static bool AllToPeak(SaDataset* ds, Osl.TraceId.Type t)
        {
            int[] peaks = LocalPeaks(TraceOf(ds, t));
            for (uint n = 0; n < Markers.Count && n < peaks.Length; n++) Place(ds, n, t, peaks[n]);
            return peaks.Length > 0;
        }

        /// <summary>n-dB-down: from the marker's point, the X positions left and right where the
        /// trace first falls n dB below the marker's level (linearly interpolated); false when
        /// the trace does not fall that far on both sides.</summary>
        public static bool NdbDown(SaDataset* ds, uint marker, Osl.TraceId.Type t, double ndb, out double left, out double right)
        {
            FsmSpectrumDOB* tr = TraceOf(ds, t);
            int at = MarkersOf(ds)->refMarkerPosition(marker)->OpMode;
            double level = tr->Y[at] - ndb;
            left = right = double.NaN;
            for (int i = at; i > 0; i--)
                if (tr->Y[i - 1] <= level) { left = Cross(tr, i - 1, i, level); break; }
            for (int i = at; i < tr->Count - 1; i++)
                if (tr->Y[i + 1] <= level) { right = Cross(tr, i, i + 1, level); break; }
            NativeCore.Mem.Slot(MarkersOf(ds), Markers.NdbDownValue + (int)marker)->Value = ndb;
            return !double.IsNaN(left) && !double.IsNaN(right);
        }

        static double Cross(FsmSpectrumDOB* tr, int a, int b, double level)
        {
            double ya = tr->Y[a], yb = tr->Y[b];
            double f = ya == yb ? 0 : (level - ya) / (yb - ya);
            return tr->X(a) + f * (tr->X(b) - tr->X(a));
        }
    }

    /// <summary>Limit line rules.</summary>
    public static unsafe class Limits
    {
        public const int Pass = 0, Fail = 1, Unknown = 2;

        /// <summary>Y of the line at x: the threshold in threshold mode, else linear
        /// interpolation between the points around x (NaN outside the line).</summary>
        public static double YAt(LimitLine* l, double x)
        {
            if (l->Mode == LimitLine.ThresholdMode) return l->Threshold;
            if (l->Count == 0 || x < l->X[0] || x > l->X[l->Count - 1]) return double.NaN;
            for (int i = 1; i < l->Count; i++)
                if (x <= l->X[i])
                {
                    double x0 = l->X[i - 1], x1 = l->X[i];
                    return x1 == x0 ? l->Y[i] : l->Y[i - 1] + (x - x0) * (l->Y[i] - l->Y[i - 1]) / (x1 - x0);
                }
            return l->Y[l->Count - 1];
        }

        /// <summary>Checks a trace against a line: Fail when a point lies above an upper line
        /// (below a lower line), Unknown when the line covers no point of the trace.</summary>
        public static int Check(LimitLine* l, FsmSpectrumDOB* tr)
        {
            int covered = 0;
            for (int i = 0; i < tr->Count; i++)
            {
                double x = tr->X(i);
                if (l->Mode == LimitLine.ThresholdMode && (x < l->XMin || x > l->XMax) && l->XMax > l->XMin) continue;
                double y = YAt(l, x);
                if (double.IsNaN(y)) continue;
                covered++;
                if (l->LimitType == 0 ? tr->Y[i] > y : tr->Y[i] < y) return Fail;
            }
            return covered == 0 ? Unknown : Pass;
        }
    }

    /// <summary>Channel table rules.</summary>
    public static unsafe class ChannelTables
    {
        public static int Insert(ChannelTable* t, int at)
        {
            if (t->NofBands >= ChannelTable.MaxBands || at < 0 || at > t->NofBands) return -1;
            for (int i = t->NofBands; i > at; i--) CopyBand(t, i - 1, i);
            t->FirstChannel[at] = 0; t->NofChannels[at] = 0; t->FirstCenter[at] = 0; t->Spacing[at] = 0;
            Mem.SetString(t->BandName + at * ChannelTable.BandNameSize, ChannelTable.BandNameSize, "");
            t->NofBands++;
            return at;
        }

        public static void Delete(ChannelTable* t, int band)
        {
            if (band < 0 || band >= t->NofBands) return;
            for (int i = band; i < t->NofBands - 1; i++) CopyBand(t, i + 1, i);
            t->NofBands--;
        }

        static void CopyBand(ChannelTable* t, int from, int to)
        {
            t->FirstChannel[to] = t->FirstChannel[from]; t->NofChannels[to] = t->NofChannels[from];
            t->FirstCenter[to] = t->FirstCenter[from]; t->Spacing[to] = t->Spacing[from];
            for (int i = 0; i < ChannelTable.BandNameSize; i++) t->BandName[to * ChannelTable.BandNameSize + i] = t->BandName[from * ChannelTable.BandNameSize + i];
        }

        /// <summary>Sorts the bands by first channel number, or by first centre frequency.</summary>
        public static void Sort(ChannelTable* t, bool byFrequency)
        {
            for (int i = 1; i < t->NofBands; i++)
                for (int j = i; j > 0 && (byFrequency ? t->FirstCenter[j - 1] > t->FirstCenter[j] : t->FirstChannel[j - 1] > t->FirstChannel[j]); j--)
                {
                    Swap(t, j - 1, j);
                }
        }

        static void Swap(ChannelTable* t, int a, int b)
        {
            int c = t->FirstChannel[a]; t->FirstChannel[a] = t->FirstChannel[b]; t->FirstChannel[b] = c;
            c = t->NofChannels[a]; t->NofChannels[a] = t->NofChannels[b]; t->NofChannels[b] = c;
            double d = t->FirstCenter[a]; t->FirstCenter[a] = t->FirstCenter[b]; t->FirstCenter[b] = d;
            d = t->Spacing[a]; t->Spacing[a] = t->Spacing[b]; t->Spacing[b] = d;
            for (int i = 0; i < ChannelTable.BandNameSize; i++)
            {
                byte n = t->BandName[a * ChannelTable.BandNameSize + i];
                t->BandName[a * ChannelTable.BandNameSize + i] = t->BandName[b * ChannelTable.BandNameSize + i];
                t->BandName[b * ChannelTable.BandNameSize + i] = n;
            }
        }

        /// <summary>True when the channel number ranges of two bands overlap.</summary>
        public static bool IsInterleaved(ChannelTable* t)
        {
            for (int a = 0; a < t->NofBands; a++)
                for (int b = a + 1; b < t->NofBands; b++)
                    if (t->FirstChannel[a] < t->FirstChannel[b] + t->NofChannels[b] && t->FirstChannel[b] < t->FirstChannel[a] + t->NofChannels[a])
                        return true;
            return false;
        }

        public static int BandOf(ChannelTable* t, int channelNr)
        {
            for (int b = 0; b < t->NofBands; b++)
                if (channelNr >= t->FirstChannel[b] && channelNr < t->FirstChannel[b] + t->NofChannels[b]) return b;
            return -1;
        }

        /// <summary>Drops bands without channels and sorts the rest by channel number.</summary>
        public static void Verify(ChannelTable* t)
        {
            for (int b = t->NofBands - 1; b >= 0; b--) if (t->NofChannels[b] <= 0) Delete(t, b);
            Sort(t, false);
        }

        /// <summary>Every band has channels, a positive spacing, numbers within 0..1000000 and no
        /// band overlaps another.</summary>
        public static bool Check(ChannelTable* t)
        {
            for (int b = 0; b < t->NofBands; b++)
                if (t->NofChannels[b] <= 0 || t->Spacing[b] <= 0 || t->FirstChannel[b] < 0 || t->FirstChannel[b] + t->NofChannels[b] - 1 > 1000000)
                    return false;
            return !IsInterleaved(t);
        }
    }
}
