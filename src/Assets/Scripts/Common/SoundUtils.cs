/*
 * Plain data pair holding a string id and an integer count.
 */
using Veltafen.DataResources;
using Veltafen;

public class IdCountPair {
	public string id;
	public int count;
};
