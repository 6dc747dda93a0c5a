// The interference analyser's dataset, read by NorviRio's InterferenceAnalyzer classes: the shape of
// SaDatasetWrapper with the waterfall parts.
public partial class IanDatasetWrapper
{
}
