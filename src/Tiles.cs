// The TileN classes: each sets its shape (Tile.SetShape: kind, left and right surface height as
// fractions of tileHeight). Tile2<slot>, Tile3<slot> and Tile4<slot> replace a slot in locations 2 to 4
// with their own art and keep the shape of that slot.
public class Tile1 : Tile { public Tile1() { SetShape(GROUND, 0.5f, 0.5f); } }
/// <summary>
/// Same kind and heights as Tile1, so the two differ only as separate types, and code that picks a
/// tile by its class can treat them apart.
/// </summary>
public class Tile2 : Tile { public Tile2() { SetShape(GROUND, 0.5f, 0.5f); } }
/// <summary>
/// The left edge sits at 0.5 and the right at 0, so the surface falls by half of tileHeight across
/// one tile. Tile25, Tile30 and several others repeat this exact slope.
/// </summary>
public class Tile3 : Tile { public Tile3() { SetShape(GROUND, 0.5f, 0f); } }
/// <summary>
/// Falls from full height to half, a drop of 0.5 like Tile3 but one half-step higher up. Tile28,
/// Tile31 and Tile46 share these heights.
/// </summary>
public class Tile4 : Tile { public Tile4() { SetShape(GROUND, 1f, 0.5f); } }
/// <summary>
/// Falls from 1 to 0, the full tile height in one tile. That makes it the steepest descent among
/// the GROUND tiles here, and Tile47 repeats it.
/// </summary>
public class Tile5 : Tile { public Tile5() { SetShape(GROUND, 1f, 0f); } }
/// <summary>
/// Rises from 0 to 0.5, the left-right mirror of Tile3. Tile51 and Tile85 use the same heights.
/// </summary>
public class Tile6 : Tile { public Tile6() { SetShape(GROUND, 0f, 0.5f); } }
public class Tile7 : Tile { public Tile7() { SetShape(GROUND, 0.5f, 1f); } }
/// <summary>
/// Rises from 0 to 1, the mirror of Tile5 and the steepest climb among the GROUND tiles here.
/// </summary>
public class Tile8 : Tile { public Tile8() { SetShape(GROUND, 0f, 1f); } }
public class Tile9 : Tile { public Tile9() { SetShape(GROUND, 1f, 1f); } }
/// <summary>
/// Both edges sit at full height, the same numbers as many GROUND tiles. Only the WALL kind sets it
/// apart.
/// </summary>
public class Tile10 : Tile { public Tile10() { SetShape(WALL, 1f, 1f); } }
/// <summary>
/// Tile11 rises from 0.5 to 0.9, a climb of 0.4, while Tile12 below rises from 0.5 to 1, a climb of
/// 0.5. Tile78 repeats Tile11's heights.
/// </summary>
public class Tile11 : Tile { public Tile11() { SetShape(RAMP, 0.5f, 0.9f); } }
public class Tile12 : Tile { public Tile12() { SetShape(RAMP, 0.5f, 1f); } }
/// <summary>
/// Base of Tile213, Tile313 and Tile413, so changing its shape changes all three of them as well.
/// </summary>
public class Tile13 : Tile { public Tile13() { SetShape(RAIL, 0.5f, 0.5f); } }
public class Tile14 : Tile { public Tile14() { SetShape(RAIL, 0.5f, 0f); } }
/// <summary>
/// Tile15 through Tile21 have identical kind and heights, so nothing but their type tells them
/// apart.
/// </summary>
public class Tile15 : Tile { public Tile15() { SetShape(GROUND, 1f, 1f); } }
public class Tile16 : Tile { public Tile16() { SetShape(GROUND, 1f, 1f); } }
public class Tile17 : Tile { public Tile17() { SetShape(GROUND, 1f, 1f); } }
public class Tile18 : Tile { public Tile18() { SetShape(GROUND, 1f, 1f); } }
public class Tile19 : Tile { public Tile19() { SetShape(GROUND, 1f, 1f); } }
public class Tile20 : Tile { public Tile20() { SetShape(GROUND, 1f, 1f); } }
public class Tile21 : Tile { public Tile21() { SetShape(GROUND, 1f, 1f); } }
/// <summary>
/// The only BOOST tile here. It is flat at half height, like the plain GROUND tiles.
/// </summary>
public class Tile22 : Tile { public Tile22() { SetShape(BOOST, 0.5f, 0.5f); } }
/// <summary>
/// Falls from 1 to 0.5. Tile79 below is the other CURVE tile and uses the same heights.
/// </summary>
public class Tile23 : Tile { public Tile23() { SetShape(CURVE, 1f, 0.5f); } }
public class Tile24 : Tile { public Tile24() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile25 : Tile { public Tile25() { SetShape(GROUND, 0.5f, 0f); } }
/// <summary>
/// Both LEDGE tiles here are flat at full height, the same numbers as the WALL tiles. Only the kind
/// differs.
/// </summary>
public class Tile26 : Tile { public Tile26() { SetShape(LEDGE, 1f, 1f); } }
public class Tile27 : Tile { public Tile27() { SetShape(LEDGE, 1f, 1f); } }
public class Tile28 : Tile { public Tile28() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile29 : Tile { public Tile29() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile30 : Tile { public Tile30() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile31 : Tile { public Tile31() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile32 : Tile { public Tile32() { SetShape(RAIL, 0.5f, 0.5f); } }
public class Tile33 : Tile { public Tile33() { SetShape(RAIL, 1f, 0.5f); } }
public class Tile34 : Tile { public Tile34() { SetShape(WALL, 1f, 1f); } }
/// <summary>
/// Flat at 0.8 on both sides, the only height here that is not 0, 0.5, 0.9 or 1. Tile112 and
/// Tile113 use it too.
/// </summary>
public class Tile35 : Tile { public Tile35() { SetShape(VEHICLE, 0.8f, 0.8f); } }
public class Tile36 : Tile { public Tile36() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile37 : Tile { public Tile37() { SetShape(RAIL, 0.5f, 0.5f); } }
public class Tile38 : Tile { public Tile38() { SetShape(RAIL, 0.5f, 0f); } }
public class Tile39 : Tile { public Tile39() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile40 : Tile { public Tile40() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile41 : Tile { public Tile41() { SetShape(LEDGE, 1f, 1f); } }
public class Tile42 : Tile { public Tile42() { SetShape(LEDGE, 1f, 1f); } }
public class Tile43 : Tile { public Tile43() { SetShape(WALL, 1f, 1f); } }
public class Tile44 : Tile { public Tile44() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile45 : Tile { public Tile45() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile46 : Tile { public Tile46() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile47 : Tile { public Tile47() { SetShape(GROUND, 1f, 0f); } }
public class Tile48 : Tile { public Tile48() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile49 : Tile { public Tile49() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile50 : Tile { public Tile50() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile51 : Tile { public Tile51() { SetShape(GROUND, 0f, 0.5f); } }
public class Tile52 : Tile { public Tile52() { SetShape(GROUND, 0.5f, 1f); } }
public class Tile53 : Tile { public Tile53() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile54 : Tile { public Tile54() { SetShape(GROUND, 1f, 1f); } }
public class Tile55 : Tile { public Tile55() { SetShape(GROUND, 1f, 1f); } }
public class Tile56 : Tile { public Tile56() { SetShape(GROUND, 1f, 1f); } }
public class Tile57 : Tile { public Tile57() { SetShape(GROUND, 1f, 1f); } }
public class Tile58 : Tile { public Tile58() { SetShape(GROUND, 1f, 1f); } }
public class Tile59 : Tile { public Tile59() { SetShape(GROUND, 1f, 1f); } }
public class Tile60 : Tile { public Tile60() { SetShape(GROUND, 1f, 1f); } }
public class Tile61 : Tile { public Tile61() { SetShape(GROUND, 1f, 1f); } }
public class Tile62 : Tile { public Tile62() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile63 : Tile { public Tile63() { SetShape(WALL, 1f, 1f); } }
public class Tile64 : Tile { public Tile64() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile65 : Tile { public Tile65() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile66 : Tile { public Tile66() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile67 : Tile { public Tile67() { SetShape(GROUND, 0.5f, 0.5f); } }
/// <summary>
/// Tile68 and Tile69 never call SetShape, so they keep whatever shape Tile's own construction
/// leaves. Tile268, Tile368 and Tile468 inherit that as well.
/// </summary>
public class Tile68 : Tile { }
public class Tile69 : Tile { }
public class Tile70 : Tile { public Tile70() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile71 : Tile { public Tile71() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile72 : Tile { public Tile72() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile73 : Tile { public Tile73() { SetShape(RAIL, 0.5f, 0.5f); } }
public class Tile74 : Tile { public Tile74() { SetShape(RAIL, 0.5f, 0f); } }
public class Tile75 : Tile { public Tile75() { SetShape(RAIL, 1f, 0.5f); } }
public class Tile76 : Tile { public Tile76() { SetShape(LEDGE, 1f, 1f); } }
public class Tile77 : Tile { public Tile77() { SetShape(WALL, 1f, 1f); } }
public class Tile78 : Tile { public Tile78() { SetShape(RAMP, 0.5f, 0.9f); } }
public class Tile79 : Tile { public Tile79() { SetShape(CURVE, 1f, 0.5f); } }
public class Tile80 : Tile { public Tile80() { SetShape(GROUND, 1f, 1f); } }
public class Tile81 : Tile { public Tile81() { SetShape(GROUND, 1f, 1f); } }
public class Tile82 : Tile { public Tile82() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile83 : Tile { public Tile83() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile84 : Tile { public Tile84() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile85 : Tile { public Tile85() { SetShape(GROUND, 0f, 0.5f); } }
public class Tile86 : Tile { public Tile86() { SetShape(GROUND, 0.5f, 1f); } }
public class Tile87 : Tile { public Tile87() { SetShape(RAIL, 0.5f, 0.5f); } }
/// <summary>
/// Tile88 to Tile93 set no shape either, and every subclass of them below inherits that.
/// </summary>
public class Tile88 : Tile { }
public class Tile89 : Tile { }
public class Tile90 : Tile { }
public class Tile91 : Tile { }
public class Tile92 : Tile { }
public class Tile93 : Tile { }
public class Tile94 : Tile { public Tile94() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile95 : Tile { public Tile95() { SetShape(GROUND, 0.5f, 0f); } }
public class Tile96 : Tile { public Tile96() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile97 : Tile { public Tile97() { SetShape(GROUND, 1f, 0.5f); } }
public class Tile98 : Tile { public Tile98() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile99 : Tile { public Tile99() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile100 : Tile { public Tile100() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile101 : Tile { public Tile101() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile102 : Tile { public Tile102() { SetShape(GROUND, 0.5f, 0.5f); } }
/// <summary>
/// Tile103 to Tile107 declare nothing; Tile2103, Tile3103 and Tile4103 inherit from Tile103 without
/// adding a shape.
/// </summary>
public class Tile103 : Tile { }
public class Tile104 : Tile { }
public class Tile105 : Tile { }
public class Tile106 : Tile { }
public class Tile107 : Tile { }
public class Tile108 : Tile { public Tile108() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile109 : Tile { public Tile109() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile110 : Tile { public Tile110() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile111 : Tile { public Tile111() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile112 : Tile { public Tile112() { SetShape(VEHICLE, 0.8f, 0.8f); } }
public class Tile113 : Tile { public Tile113() { SetShape(VEHICLE, 0.8f, 0.8f); } }
/// <summary>
/// Tile114 to Tile118 and Tile120 set no shape, while Tile119 between them does.
/// </summary>
public class Tile114 : Tile { }
public class Tile115 : Tile { }
public class Tile116 : Tile { }
public class Tile117 : Tile { }
public class Tile118 : Tile { }
public class Tile119 : Tile { public Tile119() { SetShape(GROUND, 0.5f, 0.5f); } }
public class Tile120 : Tile { }
/// <summary>
/// From here on the classes declare no constructor, so C# supplies one that calls the base class's
/// parameterless constructor, and that runs the base's SetShape. Tile229 therefore ends up with
/// GROUND at 0.5 and 0.5 from Tile29.
/// </summary>
public class Tile229 : Tile29 { }
public class Tile230 : Tile30 { }
public class Tile231 : Tile31 { }
public class Tile239 : Tile39 { }
public class Tile240 : Tile40 { }
public class Tile261 : Tile61 { }
public class Tile262 : Tile62 { }
public class Tile272 : Tile72 { }
public class Tile273 : Tile73 { }
public class Tile274 : Tile74 { }
public class Tile287 : Tile87 { }
/// <summary>
/// Tile104 calls no SetShape, so this subclass gets no shape call from either class.
/// </summary>
public class Tile2104 : Tile104 { }
/// <summary>
/// Tile213 comes after Tile2104 here, but C# ignores the order of type declarations, so where a
/// class is placed changes nothing.
/// </summary>
public class Tile213 : Tile13 { }
public class Tile214 : Tile14 { }
public class Tile234 : Tile34 { }
public class Tile237 : Tile37 { }
public class Tile238 : Tile38 { }
public class Tile241 : Tile41 { }
public class Tile242 : Tile42 { }
public class Tile243 : Tile43 { }
public class Tile246 : Tile46 { }
public class Tile247 : Tile47 { }
public class Tile248 : Tile48 { }
public class Tile249 : Tile49 { }
public class Tile250 : Tile50 { }
/// <summary>
/// Inherits Tile51's rise from 0 to 0.5.
/// </summary>
public class Tile251 : Tile51 { }
public class Tile252 : Tile52 { }
public class Tile253 : Tile53 { }
public class Tile254 : Tile54 { }
public class Tile255 : Tile55 { }
public class Tile256 : Tile56 { }
public class Tile257 : Tile57 { }
public class Tile258 : Tile58 { }
public class Tile259 : Tile59 { }
public class Tile260 : Tile60 { }
public class Tile263 : Tile63 { }
/// <summary>
/// Inherits Tile75's RAIL shape falling from 1 to 0.5. Tile375 and Tile475 inherit it too.
/// </summary>
public class Tile275 : Tile75 { }
public class Tile266 : Tile66 { }
public class Tile267 : Tile67 { }
public class Tile268 : Tile68 { }
public class Tile269 : Tile69 { }
public class Tile270 : Tile70 { }
public class Tile271 : Tile71 { }
public class Tile276 : Tile76 { }
public class Tile277 : Tile77 { }
public class Tile278 : Tile78 { }
public class Tile279 : Tile79 { }
public class Tile280 : Tile80 { }
public class Tile281 : Tile81 { }
public class Tile282 : Tile82 { }
public class Tile283 : Tile83 { }
public class Tile284 : Tile84 { }
public class Tile285 : Tile85 { }
/// <summary>
/// Tile288 to Tile293 derive from bases that never call SetShape, so they have no shape call at
/// all.
/// </summary>
public class Tile288 : Tile88 { }
public class Tile289 : Tile89 { }
public class Tile290 : Tile90 { }
public class Tile291 : Tile91 { }
public class Tile292 : Tile92 { }
public class Tile293 : Tile93 { }
public class Tile297 : Tile97 { }
public class Tile298 : Tile98 { }
public class Tile2103 : Tile103 { }
public class Tile2109 : Tile109 { }
public class Tile2111 : Tile111 { }
/// <summary>
/// Inherits VEHICLE at 0.8 on both sides from Tile112; Tile2113 does the same from Tile113.
/// </summary>
public class Tile2112 : Tile112 { }
public class Tile2113 : Tile113 { }
public class Tile2114 : Tile114 { }
public class Tile2115 : Tile115 { }
public class Tile2116 : Tile116 { }
public class Tile2117 : Tile117 { }
public class Tile2118 : Tile118 { }
public class Tile2119 : Tile119 { }
public class Tile2120 : Tile120 { }
/// <summary>
/// Location 3's set begins here. Slot 13 is also replaced in locations 2 and 4, and all three
/// copies share Tile13's RAIL shape.
/// </summary>
public class Tile313 : Tile13 { }
public class Tile314 : Tile14 { }
/// <summary>
/// Among these classes, only location 3 replaces slots 19, 20 and 21. All three keep their bases'
/// GROUND shape at full height.
/// </summary>
public class Tile319 : Tile19 { }
public class Tile320 : Tile20 { }
public class Tile321 : Tile21 { }
/// <summary>
/// Inherits Tile28's fall from 1 to 0.5.
/// </summary>
public class Tile328 : Tile28 { }
public class Tile329 : Tile29 { }
public class Tile330 : Tile30 { }
public class Tile331 : Tile31 { }
/// <summary>
/// Tile339 and Tile340 come before Tile332. Declaration order has no effect, as noted above.
/// </summary>
public class Tile339 : Tile39 { }
public class Tile340 : Tile40 { }
public class Tile332 : Tile32 { }
public class Tile333 : Tile33 { }
public class Tile337 : Tile37 { }
public class Tile338 : Tile38 { }
public class Tile341 : Tile41 { }
public class Tile342 : Tile42 { }
public class Tile343 : Tile43 { }
public class Tile346 : Tile46 { }
public class Tile347 : Tile47 { }
public class Tile348 : Tile48 { }
public class Tile349 : Tile49 { }
public class Tile350 : Tile50 { }
public class Tile351 : Tile51 { }
public class Tile352 : Tile52 { }
public class Tile353 : Tile53 { }
public class Tile354 : Tile54 { }
public class Tile355 : Tile55 { }
/// <summary>
/// Inherits Tile62's flat half-height GROUND.
/// </summary>
public class Tile362 : Tile62 { }
public class Tile363 : Tile63 { }
public class Tile366 : Tile66 { }
public class Tile367 : Tile67 { }
/// <summary>
/// Tile368 and Tile369 inherit from bases that never call SetShape.
/// </summary>
public class Tile368 : Tile68 { }
public class Tile369 : Tile69 { }
public class Tile370 : Tile70 { }
public class Tile371 : Tile71 { }
public class Tile372 : Tile72 { }
public class Tile373 : Tile73 { }
public class Tile374 : Tile74 { }
public class Tile375 : Tile75 { }
public class Tile376 : Tile76 { }
public class Tile377 : Tile77 { }
public class Tile378 : Tile78 { }
public class Tile379 : Tile79 { }
public class Tile380 : Tile80 { }
public class Tile381 : Tile81 { }
public class Tile382 : Tile82 { }
public class Tile383 : Tile83 { }
public class Tile384 : Tile84 { }
public class Tile385 : Tile85 { }
public class Tile386 : Tile86 { }
public class Tile387 : Tile87 { }
public class Tile388 : Tile88 { }
public class Tile389 : Tile89 { }
public class Tile390 : Tile90 { }
public class Tile391 : Tile91 { }
public class Tile392 : Tile92 { }
public class Tile393 : Tile93 { }
/// <summary>
/// Names join a location digit to a slot number, so Tile3102 is location 3's replacement for slot
/// 102 and inherits Tile102's flat half-height GROUND.
/// </summary>
public class Tile3102 : Tile102 { }
/// <summary>
/// Tile3103 and Tile3104 come from bases with no SetShape call.
/// </summary>
public class Tile3103 : Tile103 { }
public class Tile3104 : Tile104 { }
public class Tile3109 : Tile109 { }
public class Tile3110 : Tile110 { }
public class Tile3111 : Tile111 { }
public class Tile3112 : Tile112 { }
public class Tile3113 : Tile113 { }
public class Tile3114 : Tile114 { }
public class Tile3115 : Tile115 { }
public class Tile3116 : Tile116 { }
public class Tile3117 : Tile117 { }
public class Tile3118 : Tile118 { }
public class Tile3119 : Tile119 { }
public class Tile3120 : Tile120 { }
/// <summary>
/// Location 4's set begins here and again starts with slots 13 and 14, both RAIL.
/// </summary>
public class Tile413 : Tile13 { }
public class Tile414 : Tile14 { }
public class Tile432 : Tile32 { }
/// <summary>
/// Tile454 inherits GROUND at full height on both sides from Tile54.
/// </summary>
public class Tile454 : Tile54 { }
public class Tile463 : Tile63 { }
public class Tile466 : Tile66 { }
public class Tile475 : Tile75 { }
/// <summary>
/// Inherits WALL at full height from Tile77.
/// </summary>
public class Tile477 : Tile77 { }
public class Tile480 : Tile80 { }
public class Tile484 : Tile84 { }
public class Tile485 : Tile85 { }
public class Tile486 : Tile86 { }
public class Tile487 : Tile87 { }
public class Tile493 : Tile93 { }
/// <summary>
/// Tile4104 and Tile4120 both come from bases that set no shape.
/// </summary>
public class Tile4104 : Tile104 { }
public class Tile4109 : Tile109 { }
public class Tile4120 : Tile120 { }
public class Tile434 : Tile34 { }
public class Tile437 : Tile37 { }
public class Tile438 : Tile38 { }
public class Tile441 : Tile41 { }
public class Tile442 : Tile42 { }
public class Tile443 : Tile43 { }
/// <summary>
/// Tile446 and Tile447 inherit falls of 1 to 0.5 and 1 to 0 from Tile46 and Tile47.
/// </summary>
public class Tile446 : Tile46 { }
public class Tile447 : Tile47 { }
public class Tile448 : Tile48 { }
public class Tile449 : Tile49 { }
public class Tile450 : Tile50 { }
public class Tile451 : Tile51 { }
public class Tile452 : Tile52 { }
public class Tile453 : Tile53 { }
public class Tile455 : Tile55 { }
public class Tile456 : Tile56 { }
public class Tile457 : Tile57 { }
public class Tile458 : Tile58 { }
public class Tile459 : Tile59 { }
public class Tile460 : Tile60 { }
public class Tile461 : Tile61 { }
public class Tile462 : Tile62 { }
public class Tile467 : Tile67 { }
/// <summary>
/// Tile468 and Tile469 carry no shape call, matching their counterparts in locations 2 and 3.
/// </summary>
public class Tile468 : Tile68 { }
public class Tile469 : Tile69 { }
public class Tile481 : Tile81 { }
public class Tile482 : Tile82 { }
public class Tile483 : Tile83 { }
/// <summary>
/// Tile488 to Tile492 inherit from the shapeless Tile88 to Tile92.
/// </summary>
public class Tile488 : Tile88 { }
public class Tile489 : Tile89 { }
public class Tile490 : Tile90 { }
public class Tile491 : Tile91 { }
public class Tile492 : Tile92 { }
public class Tile4102 : Tile102 { }
public class Tile4103 : Tile103 { }
public class Tile4110 : Tile110 { }
public class Tile4111 : Tile111 { }
/// <summary>
/// Tile4112 and Tile4113 are the location-4 copies of the 0.8 VEHICLE tiles. Changing Tile112 or
/// Tile113 changes every location's version.
/// </summary>
public class Tile4112 : Tile112 { }
public class Tile4113 : Tile113 { }
public class Tile4114 : Tile114 { }
public class Tile4115 : Tile115 { }
public class Tile4116 : Tile116 { }
public class Tile4117 : Tile117 { }
/// <summary>
/// Last class here. Like the other slot-118 replacements, it inherits Tile118's lack of a shape
/// call.
/// </summary>
public class Tile4118 : Tile118 { }
