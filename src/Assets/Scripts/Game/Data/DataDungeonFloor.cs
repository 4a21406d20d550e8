/*
 * Loads a table of dungeon floor records from a binary file into a static list and serves them by
 * position. Load gets a BinaryReader for the floor file and hands it to Read. Read reads a record
 * count, then for each record it reads fixed integer fields, five length-prefixed lists of draw
 * values, two length-prefixed UTF-8 strings and five lists of monster IDs. Monster slots are first
 * filled with null placeholders beside their raw IDs. ResolveDependances later swaps each
 * placeholder for what DataRandomMonster.GetByID returns for that ID, so the monster getters
 * return null until it has run after Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Each instance holds one floor record. The constructor is private, so every object comes from
/// Read. Outside code reads records through the getters, although the count fields and raw ID lists
/// are public and writable.
/// </summary>
public class DataDungeonFloor
{
  /// <summary>
  /// Names 461 floor identifiers numbered 0 to 460 without gaps. GetByID indexes the list by
  /// position, so casting a value to int selects the record at that position; the position is not
  /// matched against m_ID. Dungeons 01 to 06 take runs of 64 to 68 floors, and dungeons 07 to 09
  /// take 12 each. Floors 71 to 75 of dungeons 02 to 06 come at the end rather than beside the
  /// other floors of their dungeon.
  /// </summary>
  public enum eDungeonFloorIds
  {
    DUNGEONFLOOR_DUNGEON01_FLOOR01 = 0,
    DUNGEONFLOOR_DUNGEON01_FLOOR02 = 1,
    DUNGEONFLOOR_DUNGEON01_FLOOR03 = 2,
    DUNGEONFLOOR_DUNGEON01_FLOOR04 = 3,
    DUNGEONFLOOR_DUNGEON01_FLOOR05 = 4,
    DUNGEONFLOOR_DUNGEON01_FLOOR06 = 5,
    DUNGEONFLOOR_DUNGEON01_FLOOR07 = 6,
    DUNGEONFLOOR_DUNGEON01_FLOOR08 = 7,
    DUNGEONFLOOR_DUNGEON01_FLOOR09 = 8,
    DUNGEONFLOOR_DUNGEON01_FLOOR10 = 9,
    DUNGEONFLOOR_DUNGEON01_FLOOR11 = 10,
    DUNGEONFLOOR_DUNGEON01_FLOOR12 = 11,
    DUNGEONFLOOR_DUNGEON01_FLOOR13 = 12,
    DUNGEONFLOOR_DUNGEON01_FLOOR14 = 13,
    DUNGEONFLOOR_DUNGEON01_FLOOR15 = 14,
    DUNGEONFLOOR_DUNGEON01_FLOOR16 = 15,
    DUNGEONFLOOR_DUNGEON01_FLOOR17 = 16,
    DUNGEONFLOOR_DUNGEON01_FLOOR18 = 17,
    DUNGEONFLOOR_DUNGEON01_FLOOR19 = 18,
    DUNGEONFLOOR_DUNGEON01_FLOOR20 = 19,
    DUNGEONFLOOR_DUNGEON01_FLOOR21 = 20,
    DUNGEONFLOOR_DUNGEON01_FLOOR22 = 21,
    DUNGEONFLOOR_DUNGEON01_FLOOR23 = 22,
    DUNGEONFLOOR_DUNGEON01_FLOOR24 = 23,
    DUNGEONFLOOR_DUNGEON01_FLOOR25 = 24,
    DUNGEONFLOOR_DUNGEON01_FLOOR26 = 25,
    DUNGEONFLOOR_DUNGEON01_FLOOR27 = 26,
    DUNGEONFLOOR_DUNGEON01_FLOOR28 = 27,
    DUNGEONFLOOR_DUNGEON01_FLOOR29 = 28,
    DUNGEONFLOOR_DUNGEON01_FLOOR30 = 29,
    DUNGEONFLOOR_DUNGEON01_FLOOR31 = 30,
    DUNGEONFLOOR_DUNGEON01_FLOOR32 = 31,
    DUNGEONFLOOR_DUNGEON01_FLOOR33 = 32,
    DUNGEONFLOOR_DUNGEON01_FLOOR34 = 33,
    DUNGEONFLOOR_DUNGEON01_FLOOR35 = 34,
    DUNGEONFLOOR_DUNGEON01_FLOOR36 = 35,
    DUNGEONFLOOR_DUNGEON01_FLOOR37 = 36,
    DUNGEONFLOOR_DUNGEON01_FLOOR38 = 37,
    DUNGEONFLOOR_DUNGEON01_FLOOR39 = 38,
    DUNGEONFLOOR_DUNGEON01_FLOOR40 = 39,
    DUNGEONFLOOR_DUNGEON01_FLOOR41 = 40,
    DUNGEONFLOOR_DUNGEON01_FLOOR42 = 41,
    DUNGEONFLOOR_DUNGEON01_FLOOR43 = 42,
    DUNGEONFLOOR_DUNGEON01_FLOOR44 = 43,
    DUNGEONFLOOR_DUNGEON01_FLOOR45 = 44,
    DUNGEONFLOOR_DUNGEON01_FLOOR46 = 45,
    DUNGEONFLOOR_DUNGEON01_FLOOR47 = 46,
    DUNGEONFLOOR_DUNGEON01_FLOOR48 = 47,
    DUNGEONFLOOR_DUNGEON01_FLOOR49 = 48,
    DUNGEONFLOOR_DUNGEON01_FLOOR50 = 49,
    DUNGEONFLOOR_DUNGEON01_FLOOR51 = 50,
    DUNGEONFLOOR_DUNGEON01_FLOOR52 = 51,
    DUNGEONFLOOR_DUNGEON01_FLOOR53 = 52,
    DUNGEONFLOOR_DUNGEON01_FLOOR54 = 53,
    DUNGEONFLOOR_DUNGEON01_FLOOR55 = 54,
    DUNGEONFLOOR_DUNGEON01_FLOOR56 = 55,
    DUNGEONFLOOR_DUNGEON01_FLOOR57 = 56,
    DUNGEONFLOOR_DUNGEON01_FLOOR58 = 57,
    DUNGEONFLOOR_DUNGEON01_FLOOR59 = 58,
    DUNGEONFLOOR_DUNGEON01_FLOOR60 = 59,
    DUNGEONFLOOR_DUNGEON01_FLOOR61 = 60,
    DUNGEONFLOOR_DUNGEON01_FLOOR62 = 61,
    DUNGEONFLOOR_DUNGEON01_FLOOR63 = 62,
    DUNGEONFLOOR_DUNGEON01_FLOOR64 = 63,
    DUNGEONFLOOR_DUNGEON01_FLOOR65 = 64,
    DUNGEONFLOOR_DUNGEON01_FLOOR66 = 65,
    /// <summary>
    /// Dungeon 02 starts at 66, right after dungeon 01's 66 floors at 0 to 65. Within this run
    /// floor n of dungeon 02 has the value 65 + n, for example FLOOR10 = 75.
    /// </summary>
    DUNGEONFLOOR_DUNGEON02_FLOOR01 = 66,
    DUNGEONFLOOR_DUNGEON02_FLOOR02 = 67,
    DUNGEONFLOOR_DUNGEON02_FLOOR03 = 68,
    DUNGEONFLOOR_DUNGEON02_FLOOR04 = 69,
    DUNGEONFLOOR_DUNGEON02_FLOOR05 = 70,
    DUNGEONFLOOR_DUNGEON02_FLOOR06 = 71,
    DUNGEONFLOOR_DUNGEON02_FLOOR07 = 72,
    DUNGEONFLOOR_DUNGEON02_FLOOR08 = 73,
    DUNGEONFLOOR_DUNGEON02_FLOOR09 = 74,
    DUNGEONFLOOR_DUNGEON02_FLOOR10 = 75,
    DUNGEONFLOOR_DUNGEON02_FLOOR11 = 76,
    DUNGEONFLOOR_DUNGEON02_FLOOR12 = 77,
    DUNGEONFLOOR_DUNGEON02_FLOOR13 = 78,
    DUNGEONFLOOR_DUNGEON02_FLOOR14 = 79,
    DUNGEONFLOOR_DUNGEON02_FLOOR15 = 80,
    DUNGEONFLOOR_DUNGEON02_FLOOR16 = 81,
    DUNGEONFLOOR_DUNGEON02_FLOOR17 = 82,
    DUNGEONFLOOR_DUNGEON02_FLOOR18 = 83,
    DUNGEONFLOOR_DUNGEON02_FLOOR19 = 84,
    DUNGEONFLOOR_DUNGEON02_FLOOR20 = 85,
    DUNGEONFLOOR_DUNGEON02_FLOOR21 = 86,
    DUNGEONFLOOR_DUNGEON02_FLOOR22 = 87,
    DUNGEONFLOOR_DUNGEON02_FLOOR23 = 88,
    DUNGEONFLOOR_DUNGEON02_FLOOR24 = 89,
    DUNGEONFLOOR_DUNGEON02_FLOOR25 = 90,
    DUNGEONFLOOR_DUNGEON02_FLOOR26 = 91,
    DUNGEONFLOOR_DUNGEON02_FLOOR27 = 92,
    DUNGEONFLOOR_DUNGEON02_FLOOR28 = 93,
    DUNGEONFLOOR_DUNGEON02_FLOOR29 = 94,
    DUNGEONFLOOR_DUNGEON02_FLOOR30 = 95,
    DUNGEONFLOOR_DUNGEON02_FLOOR31 = 96,
    DUNGEONFLOOR_DUNGEON02_FLOOR32 = 97,
    DUNGEONFLOOR_DUNGEON02_FLOOR33 = 98,
    DUNGEONFLOOR_DUNGEON02_FLOOR34 = 99,
    DUNGEONFLOOR_DUNGEON02_FLOOR35 = 100,
    DUNGEONFLOOR_DUNGEON02_FLOOR36 = 101,
    DUNGEONFLOOR_DUNGEON02_FLOOR37 = 102,
    DUNGEONFLOOR_DUNGEON02_FLOOR38 = 103,
    DUNGEONFLOOR_DUNGEON02_FLOOR39 = 104,
    DUNGEONFLOOR_DUNGEON02_FLOOR40 = 105,
    DUNGEONFLOOR_DUNGEON02_FLOOR41 = 106,
    DUNGEONFLOOR_DUNGEON02_FLOOR42 = 107,
    DUNGEONFLOOR_DUNGEON02_FLOOR43 = 108,
    DUNGEONFLOOR_DUNGEON02_FLOOR44 = 109,
    DUNGEONFLOOR_DUNGEON02_FLOOR45 = 110,
    DUNGEONFLOOR_DUNGEON02_FLOOR46 = 111,
    DUNGEONFLOOR_DUNGEON02_FLOOR47 = 112,
    DUNGEONFLOOR_DUNGEON02_FLOOR48 = 113,
    DUNGEONFLOOR_DUNGEON02_FLOOR49 = 114,
    DUNGEONFLOOR_DUNGEON02_FLOOR50 = 115,
    DUNGEONFLOOR_DUNGEON02_FLOOR51 = 116,
    DUNGEONFLOOR_DUNGEON02_FLOOR52 = 117,
    DUNGEONFLOOR_DUNGEON02_FLOOR53 = 118,
    DUNGEONFLOOR_DUNGEON02_FLOOR54 = 119,
    DUNGEONFLOOR_DUNGEON02_FLOOR55 = 120,
    DUNGEONFLOOR_DUNGEON02_FLOOR56 = 121,
    DUNGEONFLOOR_DUNGEON02_FLOOR57 = 122,
    DUNGEONFLOOR_DUNGEON02_FLOOR58 = 123,
    DUNGEONFLOOR_DUNGEON02_FLOOR59 = 124,
    DUNGEONFLOOR_DUNGEON02_FLOOR60 = 125,
    DUNGEONFLOOR_DUNGEON02_FLOOR61 = 126,
    DUNGEONFLOOR_DUNGEON02_FLOOR62 = 127,
    DUNGEONFLOOR_DUNGEON02_FLOOR63 = 128,
    DUNGEONFLOOR_DUNGEON02_FLOOR64 = 129,
    DUNGEONFLOOR_DUNGEON02_FLOOR65 = 130,
    DUNGEONFLOOR_DUNGEON02_FLOOR66 = 131,
    DUNGEONFLOOR_DUNGEON02_FLOOR67 = 132,
    DUNGEONFLOOR_DUNGEON02_FLOOR68 = 133,
    DUNGEONFLOOR_DUNGEON03_FLOOR01 = 134,
    DUNGEONFLOOR_DUNGEON03_FLOOR02 = 135,
    DUNGEONFLOOR_DUNGEON03_FLOOR03 = 136,
    DUNGEONFLOOR_DUNGEON03_FLOOR04 = 137,
    DUNGEONFLOOR_DUNGEON03_FLOOR05 = 138,
    DUNGEONFLOOR_DUNGEON03_FLOOR06 = 139,
    DUNGEONFLOOR_DUNGEON03_FLOOR07 = 140,
    DUNGEONFLOOR_DUNGEON03_FLOOR08 = 141,
    DUNGEONFLOOR_DUNGEON03_FLOOR09 = 142,
    DUNGEONFLOOR_DUNGEON03_FLOOR10 = 143,
    DUNGEONFLOOR_DUNGEON03_FLOOR11 = 144,
    DUNGEONFLOOR_DUNGEON03_FLOOR12 = 145,
    DUNGEONFLOOR_DUNGEON03_FLOOR13 = 146,
    DUNGEONFLOOR_DUNGEON03_FLOOR14 = 147,
    DUNGEONFLOOR_DUNGEON03_FLOOR15 = 148,
    DUNGEONFLOOR_DUNGEON03_FLOOR16 = 149,
    DUNGEONFLOOR_DUNGEON03_FLOOR17 = 150,
    DUNGEONFLOOR_DUNGEON03_FLOOR18 = 151,
    DUNGEONFLOOR_DUNGEON03_FLOOR19 = 152,
    DUNGEONFLOOR_DUNGEON03_FLOOR20 = 153,
    DUNGEONFLOOR_DUNGEON03_FLOOR21 = 154,
    DUNGEONFLOOR_DUNGEON03_FLOOR22 = 155,
    DUNGEONFLOOR_DUNGEON03_FLOOR23 = 156,
    DUNGEONFLOOR_DUNGEON03_FLOOR24 = 157,
    DUNGEONFLOOR_DUNGEON03_FLOOR25 = 158,
    DUNGEONFLOOR_DUNGEON03_FLOOR26 = 159,
    DUNGEONFLOOR_DUNGEON03_FLOOR27 = 160,
    DUNGEONFLOOR_DUNGEON03_FLOOR28 = 161,
    DUNGEONFLOOR_DUNGEON03_FLOOR29 = 162,
    DUNGEONFLOOR_DUNGEON03_FLOOR30 = 163,
    DUNGEONFLOOR_DUNGEON03_FLOOR31 = 164,
    DUNGEONFLOOR_DUNGEON03_FLOOR32 = 165,
    DUNGEONFLOOR_DUNGEON03_FLOOR33 = 166,
    DUNGEONFLOOR_DUNGEON03_FLOOR34 = 167,
    DUNGEONFLOOR_DUNGEON03_FLOOR35 = 168,
    DUNGEONFLOOR_DUNGEON03_FLOOR36 = 169,
    DUNGEONFLOOR_DUNGEON03_FLOOR37 = 170,
    DUNGEONFLOOR_DUNGEON03_FLOOR38 = 171,
    DUNGEONFLOOR_DUNGEON03_FLOOR39 = 172,
    DUNGEONFLOOR_DUNGEON03_FLOOR40 = 173,
    DUNGEONFLOOR_DUNGEON03_FLOOR41 = 174,
    DUNGEONFLOOR_DUNGEON03_FLOOR42 = 175,
    DUNGEONFLOOR_DUNGEON03_FLOOR43 = 176,
    DUNGEONFLOOR_DUNGEON03_FLOOR44 = 177,
    DUNGEONFLOOR_DUNGEON03_FLOOR45 = 178,
    DUNGEONFLOOR_DUNGEON03_FLOOR46 = 179,
    DUNGEONFLOOR_DUNGEON03_FLOOR47 = 180,
    DUNGEONFLOOR_DUNGEON03_FLOOR48 = 181,
    DUNGEONFLOOR_DUNGEON03_FLOOR49 = 182,
    DUNGEONFLOOR_DUNGEON03_FLOOR50 = 183,
    DUNGEONFLOOR_DUNGEON03_FLOOR51 = 184,
    DUNGEONFLOOR_DUNGEON03_FLOOR52 = 185,
    DUNGEONFLOOR_DUNGEON03_FLOOR53 = 186,
    DUNGEONFLOOR_DUNGEON03_FLOOR54 = 187,
    DUNGEONFLOOR_DUNGEON03_FLOOR55 = 188,
    DUNGEONFLOOR_DUNGEON03_FLOOR56 = 189,
    DUNGEONFLOOR_DUNGEON03_FLOOR57 = 190,
    DUNGEONFLOOR_DUNGEON03_FLOOR58 = 191,
    DUNGEONFLOOR_DUNGEON03_FLOOR59 = 192,
    DUNGEONFLOOR_DUNGEON03_FLOOR60 = 193,
    DUNGEONFLOOR_DUNGEON03_FLOOR61 = 194,
    DUNGEONFLOOR_DUNGEON03_FLOOR62 = 195,
    DUNGEONFLOOR_DUNGEON03_FLOOR63 = 196,
    DUNGEONFLOOR_DUNGEON03_FLOOR64 = 197,
    DUNGEONFLOOR_DUNGEON03_FLOOR65 = 198,
    DUNGEONFLOOR_DUNGEON03_FLOOR66 = 199,
    DUNGEONFLOOR_DUNGEON03_FLOOR67 = 200,
    DUNGEONFLOOR_DUNGEON03_FLOOR68 = 201,
    DUNGEONFLOOR_DUNGEON04_FLOOR01 = 202,
    DUNGEONFLOOR_DUNGEON04_FLOOR02 = 203,
    DUNGEONFLOOR_DUNGEON04_FLOOR03 = 204,
    DUNGEONFLOOR_DUNGEON04_FLOOR04 = 205,
    DUNGEONFLOOR_DUNGEON04_FLOOR05 = 206,
    DUNGEONFLOOR_DUNGEON04_FLOOR06 = 207,
    DUNGEONFLOOR_DUNGEON04_FLOOR07 = 208,
    DUNGEONFLOOR_DUNGEON04_FLOOR08 = 209,
    DUNGEONFLOOR_DUNGEON04_FLOOR09 = 210,
    DUNGEONFLOOR_DUNGEON04_FLOOR10 = 211,
    DUNGEONFLOOR_DUNGEON04_FLOOR11 = 212,
    DUNGEONFLOOR_DUNGEON04_FLOOR12 = 213,
    DUNGEONFLOOR_DUNGEON04_FLOOR13 = 214,
    DUNGEONFLOOR_DUNGEON04_FLOOR14 = 215,
    DUNGEONFLOOR_DUNGEON04_FLOOR15 = 216,
    DUNGEONFLOOR_DUNGEON04_FLOOR16 = 217,
    DUNGEONFLOOR_DUNGEON04_FLOOR17 = 218,
    DUNGEONFLOOR_DUNGEON04_FLOOR18 = 219,
    DUNGEONFLOOR_DUNGEON04_FLOOR19 = 220,
    DUNGEONFLOOR_DUNGEON04_FLOOR20 = 221,
    DUNGEONFLOOR_DUNGEON04_FLOOR21 = 222,
    DUNGEONFLOOR_DUNGEON04_FLOOR22 = 223,
    DUNGEONFLOOR_DUNGEON04_FLOOR23 = 224,
    DUNGEONFLOOR_DUNGEON04_FLOOR24 = 225,
    DUNGEONFLOOR_DUNGEON04_FLOOR25 = 226,
    DUNGEONFLOOR_DUNGEON04_FLOOR26 = 227,
    DUNGEONFLOOR_DUNGEON04_FLOOR27 = 228,
    DUNGEONFLOOR_DUNGEON04_FLOOR28 = 229,
    DUNGEONFLOOR_DUNGEON04_FLOOR29 = 230,
    DUNGEONFLOOR_DUNGEON04_FLOOR30 = 231,
    DUNGEONFLOOR_DUNGEON04_FLOOR31 = 232,
    DUNGEONFLOOR_DUNGEON04_FLOOR32 = 233,
    DUNGEONFLOOR_DUNGEON04_FLOOR33 = 234,
    DUNGEONFLOOR_DUNGEON04_FLOOR34 = 235,
    DUNGEONFLOOR_DUNGEON04_FLOOR35 = 236,
    DUNGEONFLOOR_DUNGEON04_FLOOR36 = 237,
    DUNGEONFLOOR_DUNGEON04_FLOOR37 = 238,
    DUNGEONFLOOR_DUNGEON04_FLOOR38 = 239,
    DUNGEONFLOOR_DUNGEON04_FLOOR39 = 240,
    DUNGEONFLOOR_DUNGEON04_FLOOR40 = 241,
    DUNGEONFLOOR_DUNGEON04_FLOOR41 = 242,
    DUNGEONFLOOR_DUNGEON04_FLOOR42 = 243,
    DUNGEONFLOOR_DUNGEON04_FLOOR43 = 244,
    DUNGEONFLOOR_DUNGEON04_FLOOR44 = 245,
    DUNGEONFLOOR_DUNGEON04_FLOOR45 = 246,
    DUNGEONFLOOR_DUNGEON04_FLOOR46 = 247,
    DUNGEONFLOOR_DUNGEON04_FLOOR47 = 248,
    DUNGEONFLOOR_DUNGEON04_FLOOR48 = 249,
    DUNGEONFLOOR_DUNGEON04_FLOOR49 = 250,
    DUNGEONFLOOR_DUNGEON04_FLOOR50 = 251,
    DUNGEONFLOOR_DUNGEON04_FLOOR51 = 252,
    DUNGEONFLOOR_DUNGEON04_FLOOR52 = 253,
    DUNGEONFLOOR_DUNGEON04_FLOOR53 = 254,
    DUNGEONFLOOR_DUNGEON04_FLOOR54 = 255,
    DUNGEONFLOOR_DUNGEON04_FLOOR55 = 256,
    DUNGEONFLOOR_DUNGEON04_FLOOR56 = 257,
    DUNGEONFLOOR_DUNGEON04_FLOOR57 = 258,
    DUNGEONFLOOR_DUNGEON04_FLOOR58 = 259,
    DUNGEONFLOOR_DUNGEON04_FLOOR59 = 260,
    DUNGEONFLOOR_DUNGEON04_FLOOR60 = 261,
    DUNGEONFLOOR_DUNGEON04_FLOOR61 = 262,
    DUNGEONFLOOR_DUNGEON04_FLOOR62 = 263,
    DUNGEONFLOOR_DUNGEON04_FLOOR63 = 264,
    DUNGEONFLOOR_DUNGEON04_FLOOR64 = 265,
    DUNGEONFLOOR_DUNGEON04_FLOOR65 = 266,
    DUNGEONFLOOR_DUNGEON04_FLOOR66 = 267,
    DUNGEONFLOOR_DUNGEON04_FLOOR67 = 268,
    DUNGEONFLOOR_DUNGEON04_FLOOR68 = 269,
    DUNGEONFLOOR_DUNGEON05_FLOOR01 = 270,
    DUNGEONFLOOR_DUNGEON05_FLOOR02 = 271,
    DUNGEONFLOOR_DUNGEON05_FLOOR03 = 272,
    DUNGEONFLOOR_DUNGEON05_FLOOR04 = 273,
    DUNGEONFLOOR_DUNGEON05_FLOOR05 = 274,
    DUNGEONFLOOR_DUNGEON05_FLOOR06 = 275,
    DUNGEONFLOOR_DUNGEON05_FLOOR07 = 276,
    DUNGEONFLOOR_DUNGEON05_FLOOR08 = 277,
    DUNGEONFLOOR_DUNGEON05_FLOOR09 = 278,
    DUNGEONFLOOR_DUNGEON05_FLOOR10 = 279,
    DUNGEONFLOOR_DUNGEON05_FLOOR11 = 280,
    DUNGEONFLOOR_DUNGEON05_FLOOR12 = 281,
    DUNGEONFLOOR_DUNGEON05_FLOOR13 = 282,
    DUNGEONFLOOR_DUNGEON05_FLOOR14 = 283,
    DUNGEONFLOOR_DUNGEON05_FLOOR15 = 284,
    DUNGEONFLOOR_DUNGEON05_FLOOR16 = 285,
    DUNGEONFLOOR_DUNGEON05_FLOOR17 = 286,
    DUNGEONFLOOR_DUNGEON05_FLOOR18 = 287,
    DUNGEONFLOOR_DUNGEON05_FLOOR19 = 288,
    DUNGEONFLOOR_DUNGEON05_FLOOR20 = 289,
    DUNGEONFLOOR_DUNGEON05_FLOOR21 = 290,
    DUNGEONFLOOR_DUNGEON05_FLOOR22 = 291,
    DUNGEONFLOOR_DUNGEON05_FLOOR23 = 292,
    DUNGEONFLOOR_DUNGEON05_FLOOR24 = 293,
    DUNGEONFLOOR_DUNGEON05_FLOOR25 = 294,
    DUNGEONFLOOR_DUNGEON05_FLOOR26 = 295,
    DUNGEONFLOOR_DUNGEON05_FLOOR27 = 296,
    DUNGEONFLOOR_DUNGEON05_FLOOR28 = 297,
    DUNGEONFLOOR_DUNGEON05_FLOOR29 = 298,
    DUNGEONFLOOR_DUNGEON05_FLOOR30 = 299,
    DUNGEONFLOOR_DUNGEON05_FLOOR31 = 300,
    DUNGEONFLOOR_DUNGEON05_FLOOR32 = 301,
    DUNGEONFLOOR_DUNGEON05_FLOOR33 = 302,
    DUNGEONFLOOR_DUNGEON05_FLOOR34 = 303,
    DUNGEONFLOOR_DUNGEON05_FLOOR35 = 304,
    DUNGEONFLOOR_DUNGEON05_FLOOR36 = 305,
    DUNGEONFLOOR_DUNGEON05_FLOOR37 = 306,
    DUNGEONFLOOR_DUNGEON05_FLOOR38 = 307,
    DUNGEONFLOOR_DUNGEON05_FLOOR39 = 308,
    DUNGEONFLOOR_DUNGEON05_FLOOR40 = 309,
    DUNGEONFLOOR_DUNGEON05_FLOOR41 = 310,
    DUNGEONFLOOR_DUNGEON05_FLOOR42 = 311,
    DUNGEONFLOOR_DUNGEON05_FLOOR43 = 312,
    DUNGEONFLOOR_DUNGEON05_FLOOR44 = 313,
    DUNGEONFLOOR_DUNGEON05_FLOOR45 = 314,
    DUNGEONFLOOR_DUNGEON05_FLOOR46 = 315,
    DUNGEONFLOOR_DUNGEON05_FLOOR47 = 316,
    DUNGEONFLOOR_DUNGEON05_FLOOR48 = 317,
    DUNGEONFLOOR_DUNGEON05_FLOOR49 = 318,
    DUNGEONFLOOR_DUNGEON05_FLOOR50 = 319,
    DUNGEONFLOOR_DUNGEON05_FLOOR51 = 320,
    DUNGEONFLOOR_DUNGEON05_FLOOR52 = 321,
    DUNGEONFLOOR_DUNGEON05_FLOOR53 = 322,
    DUNGEONFLOOR_DUNGEON05_FLOOR54 = 323,
    DUNGEONFLOOR_DUNGEON05_FLOOR55 = 324,
    DUNGEONFLOOR_DUNGEON05_FLOOR56 = 325,
    DUNGEONFLOOR_DUNGEON05_FLOOR57 = 326,
    DUNGEONFLOOR_DUNGEON05_FLOOR58 = 327,
    DUNGEONFLOOR_DUNGEON05_FLOOR59 = 328,
    DUNGEONFLOOR_DUNGEON05_FLOOR60 = 329,
    DUNGEONFLOOR_DUNGEON05_FLOOR61 = 330,
    DUNGEONFLOOR_DUNGEON05_FLOOR62 = 331,
    DUNGEONFLOOR_DUNGEON05_FLOOR63 = 332,
    DUNGEONFLOOR_DUNGEON05_FLOOR64 = 333,
    DUNGEONFLOOR_DUNGEON05_FLOOR65 = 334,
    DUNGEONFLOOR_DUNGEON05_FLOOR66 = 335,
    DUNGEONFLOOR_DUNGEON06_FLOOR01 = 336,
    DUNGEONFLOOR_DUNGEON06_FLOOR02 = 337,
    DUNGEONFLOOR_DUNGEON06_FLOOR03 = 338,
    DUNGEONFLOOR_DUNGEON06_FLOOR04 = 339,
    DUNGEONFLOOR_DUNGEON06_FLOOR05 = 340,
    DUNGEONFLOOR_DUNGEON06_FLOOR06 = 341,
    DUNGEONFLOOR_DUNGEON06_FLOOR07 = 342,
    DUNGEONFLOOR_DUNGEON06_FLOOR08 = 343,
    DUNGEONFLOOR_DUNGEON06_FLOOR09 = 344,
    DUNGEONFLOOR_DUNGEON06_FLOOR10 = 345,
    DUNGEONFLOOR_DUNGEON06_FLOOR11 = 346,
    DUNGEONFLOOR_DUNGEON06_FLOOR12 = 347,
    DUNGEONFLOOR_DUNGEON06_FLOOR13 = 348,
    DUNGEONFLOOR_DUNGEON06_FLOOR14 = 349,
    DUNGEONFLOOR_DUNGEON06_FLOOR15 = 350,
    DUNGEONFLOOR_DUNGEON06_FLOOR16 = 351,
    DUNGEONFLOOR_DUNGEON06_FLOOR17 = 352,
    DUNGEONFLOOR_DUNGEON06_FLOOR18 = 353,
    DUNGEONFLOOR_DUNGEON06_FLOOR19 = 354,
    DUNGEONFLOOR_DUNGEON06_FLOOR20 = 355,
    DUNGEONFLOOR_DUNGEON06_FLOOR21 = 356,
    DUNGEONFLOOR_DUNGEON06_FLOOR22 = 357,
    DUNGEONFLOOR_DUNGEON06_FLOOR23 = 358,
    DUNGEONFLOOR_DUNGEON06_FLOOR24 = 359,
    DUNGEONFLOOR_DUNGEON06_FLOOR25 = 360,
    DUNGEONFLOOR_DUNGEON06_FLOOR26 = 361,
    DUNGEONFLOOR_DUNGEON06_FLOOR27 = 362,
    DUNGEONFLOOR_DUNGEON06_FLOOR28 = 363,
    DUNGEONFLOOR_DUNGEON06_FLOOR29 = 364,
    DUNGEONFLOOR_DUNGEON06_FLOOR30 = 365,
    DUNGEONFLOOR_DUNGEON06_FLOOR31 = 366,
    DUNGEONFLOOR_DUNGEON06_FLOOR32 = 367,
    DUNGEONFLOOR_DUNGEON06_FLOOR33 = 368,
    DUNGEONFLOOR_DUNGEON06_FLOOR34 = 369,
    DUNGEONFLOOR_DUNGEON06_FLOOR35 = 370,
    DUNGEONFLOOR_DUNGEON06_FLOOR36 = 371,
    DUNGEONFLOOR_DUNGEON06_FLOOR37 = 372,
    DUNGEONFLOOR_DUNGEON06_FLOOR38 = 373,
    DUNGEONFLOOR_DUNGEON06_FLOOR39 = 374,
    DUNGEONFLOOR_DUNGEON06_FLOOR40 = 375,
    DUNGEONFLOOR_DUNGEON06_FLOOR41 = 376,
    DUNGEONFLOOR_DUNGEON06_FLOOR42 = 377,
    DUNGEONFLOOR_DUNGEON06_FLOOR43 = 378,
    DUNGEONFLOOR_DUNGEON06_FLOOR44 = 379,
    DUNGEONFLOOR_DUNGEON06_FLOOR45 = 380,
    DUNGEONFLOOR_DUNGEON06_FLOOR46 = 381,
    DUNGEONFLOOR_DUNGEON06_FLOOR47 = 382,
    DUNGEONFLOOR_DUNGEON06_FLOOR48 = 383,
    DUNGEONFLOOR_DUNGEON06_FLOOR49 = 384,
    DUNGEONFLOOR_DUNGEON06_FLOOR50 = 385,
    DUNGEONFLOOR_DUNGEON06_FLOOR51 = 386,
    DUNGEONFLOOR_DUNGEON06_FLOOR52 = 387,
    DUNGEONFLOOR_DUNGEON06_FLOOR53 = 388,
    DUNGEONFLOOR_DUNGEON06_FLOOR54 = 389,
    DUNGEONFLOOR_DUNGEON06_FLOOR55 = 390,
    DUNGEONFLOOR_DUNGEON06_FLOOR56 = 391,
    DUNGEONFLOOR_DUNGEON06_FLOOR57 = 392,
    DUNGEONFLOOR_DUNGEON06_FLOOR58 = 393,
    DUNGEONFLOOR_DUNGEON06_FLOOR59 = 394,
    DUNGEONFLOOR_DUNGEON06_FLOOR60 = 395,
    DUNGEONFLOOR_DUNGEON06_FLOOR61 = 396,
    DUNGEONFLOOR_DUNGEON06_FLOOR62 = 397,
    DUNGEONFLOOR_DUNGEON06_FLOOR63 = 398,
    DUNGEONFLOOR_DUNGEON06_FLOOR64 = 399,
    DUNGEONFLOOR_DUNGEON07_FLOOR01 = 400,
    DUNGEONFLOOR_DUNGEON07_FLOOR02 = 401,
    DUNGEONFLOOR_DUNGEON07_FLOOR03 = 402,
    DUNGEONFLOOR_DUNGEON07_FLOOR04 = 403,
    DUNGEONFLOOR_DUNGEON07_FLOOR05 = 404,
    DUNGEONFLOOR_DUNGEON07_FLOOR06 = 405,
    DUNGEONFLOOR_DUNGEON07_FLOOR07 = 406,
    DUNGEONFLOOR_DUNGEON07_FLOOR08 = 407,
    DUNGEONFLOOR_DUNGEON07_FLOOR09 = 408,
    DUNGEONFLOOR_DUNGEON07_FLOOR10 = 409,
    DUNGEONFLOOR_DUNGEON07_FLOOR11 = 410,
    DUNGEONFLOOR_DUNGEON07_FLOOR12 = 411,
    DUNGEONFLOOR_DUNGEON08_FLOOR01 = 412,
    DUNGEONFLOOR_DUNGEON08_FLOOR02 = 413,
    DUNGEONFLOOR_DUNGEON08_FLOOR03 = 414,
    DUNGEONFLOOR_DUNGEON08_FLOOR04 = 415,
    DUNGEONFLOOR_DUNGEON08_FLOOR05 = 416,
    DUNGEONFLOOR_DUNGEON08_FLOOR06 = 417,
    DUNGEONFLOOR_DUNGEON08_FLOOR07 = 418,
    DUNGEONFLOOR_DUNGEON08_FLOOR08 = 419,
    DUNGEONFLOOR_DUNGEON08_FLOOR09 = 420,
    DUNGEONFLOOR_DUNGEON08_FLOOR10 = 421,
    DUNGEONFLOOR_DUNGEON08_FLOOR11 = 422,
    DUNGEONFLOOR_DUNGEON08_FLOOR12 = 423,
    DUNGEONFLOOR_DUNGEON09_FLOOR01 = 424,
    DUNGEONFLOOR_DUNGEON09_FLOOR02 = 425,
    DUNGEONFLOOR_DUNGEON09_FLOOR03 = 426,
    DUNGEONFLOOR_DUNGEON09_FLOOR04 = 427,
    DUNGEONFLOOR_DUNGEON09_FLOOR05 = 428,
    DUNGEONFLOOR_DUNGEON09_FLOOR06 = 429,
    DUNGEONFLOOR_DUNGEON09_FLOOR07 = 430,
    DUNGEONFLOOR_DUNGEON09_FLOOR08 = 431,
    DUNGEONFLOOR_DUNGEON09_FLOOR09 = 432,
    DUNGEONFLOOR_DUNGEON09_FLOOR10 = 433,
    DUNGEONFLOOR_DUNGEON09_FLOOR11 = 434,
    DUNGEONFLOOR_DUNGEON09_FLOOR12 = 435,
    /// <summary>
    /// This block is appended after dungeon 09. Dungeon 02's floor 71 is 436, not 134, because 134
    /// is already dungeon 03 floor 01. Dungeons 02 to 06 each get five consecutive values here, 436
    /// to 460 in total.
    /// </summary>
    DUNGEONFLOOR_DUNGEON02_FLOOR71 = 436,
    DUNGEONFLOOR_DUNGEON02_FLOOR72 = 437,
    DUNGEONFLOOR_DUNGEON02_FLOOR73 = 438,
    DUNGEONFLOOR_DUNGEON02_FLOOR74 = 439,
    DUNGEONFLOOR_DUNGEON02_FLOOR75 = 440,
    DUNGEONFLOOR_DUNGEON03_FLOOR71 = 441,
    DUNGEONFLOOR_DUNGEON03_FLOOR72 = 442,
    DUNGEONFLOOR_DUNGEON03_FLOOR73 = 443,
    DUNGEONFLOOR_DUNGEON03_FLOOR74 = 444,
    DUNGEONFLOOR_DUNGEON03_FLOOR75 = 445,
    DUNGEONFLOOR_DUNGEON04_FLOOR71 = 446,
    DUNGEONFLOOR_DUNGEON04_FLOOR72 = 447,
    DUNGEONFLOOR_DUNGEON04_FLOOR73 = 448,
    DUNGEONFLOOR_DUNGEON04_FLOOR74 = 449,
    DUNGEONFLOOR_DUNGEON04_FLOOR75 = 450,
    DUNGEONFLOOR_DUNGEON05_FLOOR71 = 451,
    DUNGEONFLOOR_DUNGEON05_FLOOR72 = 452,
    DUNGEONFLOOR_DUNGEON05_FLOOR73 = 453,
    DUNGEONFLOOR_DUNGEON05_FLOOR74 = 454,
    DUNGEONFLOOR_DUNGEON05_FLOOR75 = 455,
    DUNGEONFLOOR_DUNGEON06_FLOOR71 = 456,
    DUNGEONFLOOR_DUNGEON06_FLOOR72 = 457,
    DUNGEONFLOOR_DUNGEON06_FLOOR73 = 458,
    DUNGEONFLOOR_DUNGEON06_FLOOR74 = 459,
    DUNGEONFLOOR_DUNGEON06_FLOOR75 = 460,
    /// <summary>
    /// One past the last floor, 461, which equals the number of floor names above. It bounds loops
    /// or arrays and is not itself a floor. GetByID returns null for it whenever the loaded list
    /// holds 461 or fewer records.
    /// </summary>
    DUNGEONFLOOR_MAX = 461,
    /// <summary>
    /// EDF_RequestDungeon and MAX are aliases with the same value, 461. A switch cannot use them as
    /// separate case labels, and Enum.GetName may return any of the three names for 461.
    /// </summary>
    EDF_RequestDungeon = DUNGEONFLOOR_MAX,
    MAX = DUNGEONFLOOR_MAX,
  }

  /// <summary>
  /// Shared table of every loaded floor, in file order. Read appends to it without clearing it
  /// first. The list index is the key that both GetByID overloads use.
  /// </summary>
  public static List<DataDungeonFloor> m_DungeonFloorObjects = new List<DataDungeonFloor>();
  /// <summary>
  /// The record's own ID as stored in the file. It is kept apart from the record's list position,
  /// which is what the lookups use.
  /// </summary>
  private uint m_ID;
  /// <summary>
  /// This field and the three after it are raw integers read from the file; the class only stores
  /// and returns them.
  /// </summary>
  private int m_FloorNum;
  private int m_Ticket;
  private int m_DeckType;
  private int m_DeckDisposition;
  /// <summary>
  /// First of five draw value lists. Read fills each one in file order and stores its count beside
  /// it.
  /// </summary>
  private List<int> m_DrawValue1 = new List<int>();
  /// <summary>
  /// Count read from the file ahead of the list entries. GetDrawValue1Count returns this field, so
  /// if outside code changes it, it no longer matches the list length.
  /// </summary>
  public uint m_DrawValue1Count;
  public List<uint> m_propertyIDDrawValue1 = new List<uint>();
  private List<int> m_DrawValue2 = new List<int>();
  public uint m_DrawValue2Count;
  public List<uint> m_propertyIDDrawValue2 = new List<uint>();
  private List<int> m_DrawValue3 = new List<int>();
  public uint m_DrawValue3Count;
  public List<uint> m_propertyIDDrawValue3 = new List<uint>();
  private List<int> m_DrawValue4 = new List<int>();
  public uint m_DrawValue4Count;
  public List<uint> m_propertyIDDrawValue4 = new List<uint>();
  private List<int> m_DrawValue5 = new List<int>();
  public uint m_DrawValue5Count;
  public List<uint> m_propertyIDDrawValue5 = new List<uint>();
  /// <summary>
  /// Stays null when the file's length prefix is 0, because Read assigns it only for a positive
  /// length.
  /// </summary>
  private string m_FloorName;
  private string m_FloorDifficulty;
  /// <summary>
  /// Number of monster IDs read for slot 1. ResolveDependances loops up to this value, so it must
  /// not exceed the length of the two lists below.
  /// </summary>
  public uint m_MonsterSlot1Count;
  /// <summary>
  /// Monsters for slot 1, the same length as m_propertyIDMonsterSlot1. It holds null placeholders
  /// after Read and the looked-up objects after ResolveDependances.
  /// </summary>
  private List<DataRandomMonster> m_MonsterSlot1 = new List<DataRandomMonster>();
  /// <summary>
  /// Raw monster IDs for slot 1 in file order; index i here feeds index i of m_MonsterSlot1. The
  /// groups for slots 2 to 5 below follow the same pattern.
  /// </summary>
  public List<uint> m_propertyIDMonsterSlot1 = new List<uint>();
  public uint m_MonsterSlot2Count;
  private List<DataRandomMonster> m_MonsterSlot2 = new List<DataRandomMonster>();
  public List<uint> m_propertyIDMonsterSlot2 = new List<uint>();
  public uint m_MonsterSlot3Count;
  private List<DataRandomMonster> m_MonsterSlot3 = new List<DataRandomMonster>();
  public List<uint> m_propertyIDMonsterSlot3 = new List<uint>();
  public uint m_MonsterSlot4Count;
  private List<DataRandomMonster> m_MonsterSlot4 = new List<DataRandomMonster>();
  public List<uint> m_propertyIDMonsterSlot4 = new List<uint>();
  public uint m_MonsterSlot5Count;
  private List<DataRandomMonster> m_MonsterSlot5 = new List<DataRandomMonster>();
  public List<uint> m_propertyIDMonsterSlot5 = new List<uint>();
  /// <summary>
  /// Record count taken from the file header, not the list's Count. GetDataCount and
  /// ResolveDependances use this value, and each Read overwrites it.
  /// </summary>
  public static uint m_DungeonFloorObjectsCount;

  /// <summary>
  /// Private so that only Read creates records. Field defaults apply, so the strings start as null
  /// and the counts as 0.
  /// </summary>
  private DataDungeonFloor()
  {
  }

  ~DataDungeonFloor()
  {
  }

  /// <summary>
  /// Returns the record at position ID, or null for a negative ID or one at or past the end of the
  /// list. With 461 records loaded, 460 returns the last record and 461 returns null.
  /// </summary>
  public static DataDungeonFloor GetByID(int ID)
  {
    // Both bounds use the live list Count, so an index past the end returns null instead of
    // throwing.
    if (ID >= 0 && ID < DataDungeonFloor.m_DungeonFloorObjects.Count)
      return DataDungeonFloor.m_DungeonFloorObjects[ID];
    return (DataDungeonFloor) null;
  }

  /// <summary>
  /// Unsigned overload. uint.MaxValue returns null explicitly. Other values are compared as long
  /// against Count before the cast to int, so 3000000000 with 461 records gives null rather than an
  /// index.
  /// </summary>
  public static DataDungeonFloor GetByID(uint ID)
  {
    if (ID != uint.MaxValue && (long) ID < (long) DataDungeonFloor.m_DungeonFloorObjects.Count)
      return DataDungeonFloor.m_DungeonFloorObjects[(int) ID];
    return (DataDungeonFloor) null;
  }

  /// <summary>
  /// Returns the header count from the last Read, cast to int. This can differ from the list's
  /// Count, which is what GetByID checks.
  /// </summary>
  public static int GetDataCount()
  {
    return (int) DataDungeonFloor.m_DungeonFloorObjectsCount;
  }

  /// <summary>
  /// ID stored in the record itself, which need not equal the record's position in
  /// m_DungeonFloorObjects.
  /// </summary>
  public uint GetID()
  {
    return this.m_ID;
  }

  /// <summary>
  /// Raw value from the file, returned unchecked and unconverted.
  /// </summary>
  public int GetFloorNum()
  {
    return this.m_FloorNum;
  }

  public int GetTicket()
  {
    return this.m_Ticket;
  }

  public int GetDeckType()
  {
    return this.m_DeckType;
  }

  public int GetDeckDisposition()
  {
    return this.m_DeckDisposition;
  }

  /// <summary>
  /// Indexes the loaded list directly. An index outside 0 to count-1 throws
  /// ArgumentOutOfRangeException from List&lt;int&gt; instead of returning a default.
  /// </summary>
  public int GetDrawValue1(int index)
  {
    return this.m_DrawValue1[index];
  }

  /// <summary>
  /// Returns the stored count field cast to int, not the list's Count. The two agree after Read
  /// unless the public field has been changed.
  /// </summary>
  public int GetDrawValue1Count()
  {
    return (int) this.m_DrawValue1Count;
  }

  public int GetDrawValue2(int index)
  {
    return this.m_DrawValue2[index];
  }

  public int GetDrawValue2Count()
  {
    return (int) this.m_DrawValue2Count;
  }

  public int GetDrawValue3(int index)
  {
    return this.m_DrawValue3[index];
  }

  public int GetDrawValue3Count()
  {
    return (int) this.m_DrawValue3Count;
  }

  public int GetDrawValue4(int index)
  {
    return this.m_DrawValue4[index];
  }

  public int GetDrawValue4Count()
  {
    return (int) this.m_DrawValue4Count;
  }

  public int GetDrawValue5(int index)
  {
    return this.m_DrawValue5[index];
  }

  public int GetDrawValue5Count()
  {
    return (int) this.m_DrawValue5Count;
  }

  /// <summary>
  /// May be null when the file stored a zero length for this string.
  /// </summary>
  public string GetFloorName()
  {
    return this.m_FloorName;
  }

  public string GetFloorDifficulty()
  {
    return this.m_FloorDifficulty;
  }

  /// <summary>
  /// Before ResolveDependances runs, this returns the null placeholder that Read added. Afterwards
  /// it returns what DataRandomMonster.GetByID gave for the ID at the same index. An index out of
  /// range throws.
  /// </summary>
  public DataRandomMonster GetMonsterSlot1(int index)
  {
    return this.m_MonsterSlot1[index];
  }

  /// <summary>
  /// The same count bounds both slot 1 lists and the resolve loop.
  /// </summary>
  public int GetMonsterSlot1Count()
  {
    return (int) this.m_MonsterSlot1Count;
  }

  public DataRandomMonster GetMonsterSlot2(int index)
  {
    return this.m_MonsterSlot2[index];
  }

  public int GetMonsterSlot2Count()
  {
    return (int) this.m_MonsterSlot2Count;
  }

  public DataRandomMonster GetMonsterSlot3(int index)
  {
    return this.m_MonsterSlot3[index];
  }

  public int GetMonsterSlot3Count()
  {
    return (int) this.m_MonsterSlot3Count;
  }

  public DataRandomMonster GetMonsterSlot4(int index)
  {
    return this.m_MonsterSlot4[index];
  }

  public int GetMonsterSlot4Count()
  {
    return (int) this.m_MonsterSlot4Count;
  }

  public DataRandomMonster GetMonsterSlot5(int index)
  {
    return this.m_MonsterSlot5[index];
  }

  public int GetMonsterSlot5Count()
  {
    return (int) this.m_MonsterSlot5Count;
  }

  /// <summary>
  /// Entry point. It opens the floor database file through DatabaseReader, parses it with Read and
  /// closes the reader. The returned flag is Read's result, which is true whenever Read returns
  /// normally; a truncated file instead raises an exception from BinaryReader, such as
  /// EndOfStreamException.
  /// </summary>
  public static bool Load()
  {
    bool flag = false;
    // DatabaseReader chooses the file from the enum value; this class only reads from the reader
    // it returns.
    BinaryReader fileStream = DatabaseReader.LoadDataBaseFile(DatabaseReader.EDataBaseFile.DBF_DUNGEONFLOOR);
    flag = DataDungeonFloor.Read(fileStream);
    // Read has already closed this reader. Closing a BinaryReader a second time has no further
    // effect.
    fileStream.Close();
    return flag;
  }

  /// <summary>
  /// Parses the whole table: a uint record count, then that many records laid out back to back.
  /// Fields are read in a fixed order with no markers and no per-record length. A layout change in
  /// the file therefore needs the same change in this sequence, or every later field shifts.
  /// </summary>
  private static bool Read(BinaryReader fileStream)
  {
    // The header count is written to the static field before the loop, so the loop and the later
    // ResolveDependances use the same number.
    DataDungeonFloor.m_DungeonFloorObjectsCount = fileStream.ReadUInt32();
    for (int index = 0; (long) index < (long) DataDungeonFloor.m_DungeonFloorObjectsCount; ++index)
    {
      // A fresh record for each iteration. It is added to the shared list only after all its
      // fields have been read.
      DataDungeonFloor dataDungeonFloor = new DataDungeonFloor();
      // Five 32-bit fields in file order: the ID as unsigned, then floor number, ticket, deck type
      // and deck disposition as signed.
      dataDungeonFloor.m_ID = fileStream.ReadUInt32();
      dataDungeonFloor.m_FloorNum = fileStream.ReadInt32();
      dataDungeonFloor.m_Ticket = fileStream.ReadInt32();
      dataDungeonFloor.m_DeckType = fileStream.ReadInt32();
      dataDungeonFloor.m_DeckDisposition = fileStream.ReadInt32();
      // Two 32-bit values are read only to move past them; their contents are not kept.
      fileStream.ReadUInt32();
      fileStream.ReadUInt32();
      // Each draw value list is a uint count followed by that many 32-bit signed integers. A count
      // of 3 consumes 4 + 3 × 4 = 16 bytes.
      dataDungeonFloor.m_DrawValue1Count = fileStream.ReadUInt32();
      // A zero count skips the loop, leaving the list empty and GetDrawValue1Count at 0.
      if ((int) dataDungeonFloor.m_DrawValue1Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_DrawValue1Count; ++index1)
        {
          // ReadInt32 already returns int, so the cast changes nothing. Each value is four
          // little-endian bytes.
          int num = (int) fileStream.ReadInt32();
          dataDungeonFloor.m_DrawValue1.Add(num);
        }
      }
      // Lists 2 to 5 use the same count-then-values layout, each read right after the previous
      // list.
      dataDungeonFloor.m_DrawValue2Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_DrawValue2Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_DrawValue2Count; ++index1)
        {
          int num = (int) fileStream.ReadInt32();
          dataDungeonFloor.m_DrawValue2.Add(num);
        }
      }
      dataDungeonFloor.m_DrawValue3Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_DrawValue3Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_DrawValue3Count; ++index1)
        {
          int num = (int) fileStream.ReadInt32();
          dataDungeonFloor.m_DrawValue3.Add(num);
        }
      }
      dataDungeonFloor.m_DrawValue4Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_DrawValue4Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_DrawValue4Count; ++index1)
        {
          int num = (int) fileStream.ReadInt32();
          dataDungeonFloor.m_DrawValue4.Add(num);
        }
      }
      dataDungeonFloor.m_DrawValue5Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_DrawValue5Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_DrawValue5Count; ++index1)
        {
          int num = (int) fileStream.ReadInt32();
          dataDungeonFloor.m_DrawValue5.Add(num);
        }
      }
      // Each string is stored as a uint byte length that includes one trailing byte, followed by
      // the bytes. A length of 6 gives 5 bytes of text and 1 extra byte. A length of 0 reads
      // nothing more and leaves m_FloorName null.
      int length1 = (int) fileStream.ReadUInt32();
      if (length1 > 0)
      {
        // ReadBytes takes length - 1 bytes of text. The ReadByte after it consumes the trailing
        // byte, so the next field starts at the right offset.
        byte[] bytes = fileStream.ReadBytes(length1 - 1);
        fileStream.ReadByte();
        // The text bytes are decoded as UTF-8, without the trailing byte.
        dataDungeonFloor.m_FloorName = Encoding.UTF8.GetString(bytes);
      }
      // The difficulty string uses the same length-plus-trailing-byte layout as the name, and
      // stays null for a length of 0.
      int length2 = (int) fileStream.ReadUInt32();
      if (length2 > 0)
      {
        byte[] bytes = fileStream.ReadBytes(length2 - 1);
        fileStream.ReadByte();
        dataDungeonFloor.m_FloorDifficulty = Encoding.UTF8.GetString(bytes);
      }
      // Each monster slot is a uint count followed by that many uint IDs.
      dataDungeonFloor.m_MonsterSlot1Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_MonsterSlot1Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_MonsterSlot1Count; ++index1)
        {
          // The raw ID is kept so that ResolveDependances can look it up later.
          uint num = fileStream.ReadUInt32();
          dataDungeonFloor.m_propertyIDMonsterSlot1.Add(num);
          // The null placeholder keeps m_MonsterSlot1 the same length as the ID list, so
          // ResolveDependances can assign by index without growing the list.
          dataDungeonFloor.m_MonsterSlot1.Add((DataRandomMonster) null);
        }
      }
      // Slots 2 to 5 repeat the slot 1 layout, in order.
      dataDungeonFloor.m_MonsterSlot2Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_MonsterSlot2Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_MonsterSlot2Count; ++index1)
        {
          uint num = fileStream.ReadUInt32();
          dataDungeonFloor.m_propertyIDMonsterSlot2.Add(num);
          dataDungeonFloor.m_MonsterSlot2.Add((DataRandomMonster) null);
        }
      }
      dataDungeonFloor.m_MonsterSlot3Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_MonsterSlot3Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_MonsterSlot3Count; ++index1)
        {
          uint num = fileStream.ReadUInt32();
          dataDungeonFloor.m_propertyIDMonsterSlot3.Add(num);
          dataDungeonFloor.m_MonsterSlot3.Add((DataRandomMonster) null);
        }
      }
      dataDungeonFloor.m_MonsterSlot4Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_MonsterSlot4Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_MonsterSlot4Count; ++index1)
        {
          uint num = fileStream.ReadUInt32();
          dataDungeonFloor.m_propertyIDMonsterSlot4.Add(num);
          dataDungeonFloor.m_MonsterSlot4.Add((DataRandomMonster) null);
        }
      }
      dataDungeonFloor.m_MonsterSlot5Count = fileStream.ReadUInt32();
      if ((int) dataDungeonFloor.m_MonsterSlot5Count != 0)
      {
        for (int index1 = 0; (long) index1 < (long) dataDungeonFloor.m_MonsterSlot5Count; ++index1)
        {
          uint num = fileStream.ReadUInt32();
          dataDungeonFloor.m_propertyIDMonsterSlot5.Add(num);
          dataDungeonFloor.m_MonsterSlot5.Add((DataRandomMonster) null);
        }
      }
      // Records are appended in file order, so a record's list position equals its order in the
      // file, provided the list was empty before this Read.
      DataDungeonFloor.m_DungeonFloorObjects.Add(dataDungeonFloor);
    }
    // Closes the reader that was passed in, so the caller cannot read from it after Read returns.
    fileStream.Close();
    // True on every normal return; failures show up only as exceptions from the reader.
    return true;
  }

  /// <summary>
  /// Second loading pass. For every record and each of its five slots, it replaces the entry at
  /// index i with DataRandomMonster.GetByID of the ID at index i. Read must have run first, because
  /// this indexes the lists Read built. Calling it again repeats the same lookups and overwrites
  /// the earlier results.
  /// </summary>
  public static void ResolveDependances()
  {
    // Bounded by the header count from Read rather than the list's Count, so it relies on the list
    // holding at least that many records.
    for (int index1 = 0; (long) index1 < (long) DataDungeonFloor.m_DungeonFloorObjectsCount; ++index1)
    {
      // Bounded by the slot's stored count. After Read, the ID list and the monster list both have
      // exactly this many entries.
      for (int index2 = 0; (long) index2 < (long) DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot1Count; ++index2)
      {
        uint key = DataDungeonFloor.m_DungeonFloorObjects[index1].m_propertyIDMonsterSlot1[index2];
        // Overwrites by index, so the list length stays unchanged.
        DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot1[index2] = DataRandomMonster.GetByID(key);
      }
      // Slots 2 to 5 are resolved the same way, one after another for the same record.
      for (int index2 = 0; (long) index2 < (long) DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot2Count; ++index2)
      {
        uint key = DataDungeonFloor.m_DungeonFloorObjects[index1].m_propertyIDMonsterSlot2[index2];
        DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot2[index2] = DataRandomMonster.GetByID(key);
      }
      for (int index2 = 0; (long) index2 < (long) DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot3Count; ++index2)
      {
        uint key = DataDungeonFloor.m_DungeonFloorObjects[index1].m_propertyIDMonsterSlot3[index2];
        DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot3[index2] = DataRandomMonster.GetByID(key);
      }
      for (int index2 = 0; (long) index2 < (long) DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot4Count; ++index2)
      {
        uint key = DataDungeonFloor.m_DungeonFloorObjects[index1].m_propertyIDMonsterSlot4[index2];
        DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot4[index2] = DataRandomMonster.GetByID(key);
      }
      for (int index2 = 0; (long) index2 < (long) DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot5Count; ++index2)
      {
        uint key = DataDungeonFloor.m_DungeonFloorObjects[index1].m_propertyIDMonsterSlot5[index2];
        DataDungeonFloor.m_DungeonFloorObjects[index1].m_MonsterSlot5[index2] = DataRandomMonster.GetByID(key);
      }
    }
  }
}
