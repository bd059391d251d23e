/// <summary>
/// Hero ranks, each valued at the number of stars it needs: the first ability, the second, and
/// buying more charges.
/// </summary>
public enum HeroRankClassification {
	Lieut = 100,
	Major = 250,
	General = 400
}
