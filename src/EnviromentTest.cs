/*
 * Runs an Enviroment in TestAI mode and lets callers read each player's coin change through a
 * read-only view of soXuThayDoi.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Lieng;

public class EnviromentTest : Enviroment {
    public EnviromentTest() {
        _enviromentType = EnviromentType.TestAI;
    }

    public EnviromentTest(ThongSoVanBai t, List<ThongTinNguoiChoi> nc, List<string> types) : base(t, nc, types) {
        _enviromentType = EnviromentType.TestAI;
    }

    public IList<ObscuredLong> SoXuThayDoi {
        // AsReadOnly wraps the live list, so readers see later changes but cannot edit it.
        get { return soXuThayDoi.AsReadOnly(); }
    }
}
