/// <summary>
/// The achievements the network service can unlock.
/// </summary>
public enum Achievement {
	ANewBeginning,
	BrotherCanYouHearMe,
	ThePathThatDivides,
	HymnOfAThousandVoices,
	TheRoadToRevolution
}
